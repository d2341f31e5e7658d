using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;
using Model = DataAccess.Model;

namespace DataAccess.Entities
{
    public class PinDB : IPinDB
    {
        static IMapper mapper = MapperSetting.Current.Setting;

        public void Insert(PinMaster pin)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                CM_PIN entity = mapper.Map<PinMaster, CM_PIN>(pin);
                uow.Repository<CM_PIN>().Insert(entity);
                uow.Save();
            }
        }

        public void Update(PinMaster pin)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                CM_PIN entity = mapper.Map<PinMaster, CM_PIN>(pin);
                uow.Repository<CM_PIN>().Update(entity);
                uow.Save();
            }
        }

        public List<PinMaster> GetAllPin()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_PIN> entities = unitOfWork.Repository<Model.CM_PIN>().GetAll().ToList();
                return mapper.Map<List<CM_PIN>, List<PinMaster>>(entities);
            }
        }

        public bool IsPinCodeAllow(string pinCode, int pinId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var pinByPinCode = unitOfWork.Repository<CM_PIN>().GetAll().Where(m => m.PINCODE == pinCode && m.PIN_ID != pinId).FirstOrDefault();
                bool isAllow = true;
                if (pinByPinCode != null)
                {
                    isAllow = false;
                }
                return isAllow;
            }
        }

        public List<PinMaster> GetAllPinCodeByCityId(int cityId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_PIN> entities = unitOfWork.Repository<Model.CM_PIN>().GetAll().Where(m=>m.ISACTIVE=="Y" && m.CITY_ID == cityId).ToList();
                return mapper.Map<List<CM_PIN>, List<PinMaster>>(entities);
            }
        }
    }
}
