/*
 * Reads plant master rows, using a fresh UnitOfWork for each call, and maps them to PlantMaster
 * with the shared mapper.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    public class PlantDB : IPlantDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        public List<PlantMaster> GetAllPlantByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status compares each row's ISACTIVE with itself instead of with
                // a status value, which is how a caller asks for plants of any status. Any other
                // value must match exactly.
                List<CM_PLANT> listPlant = unitOfWork.Repository<CM_PLANT>()
                                              .GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();

                return mapper.Map<List<CM_PLANT>, List<PlantMaster>>(listPlant);
            }
        }

        public PlantMaster GetPlantById(int PlantId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_PLANT model = unitOfWork.Repository<CM_PLANT>().GetById(PlantId);

                return mapper.Map<PlantMaster>(model);

            }
        }
    }
}
