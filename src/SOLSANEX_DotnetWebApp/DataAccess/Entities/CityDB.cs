using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    public class CityDB : ICityDB
    {

        static readonly IMapper mapper = MapperSetting.Current.Setting;
          
        public void Insert(CityMaster city)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_CITY CM_CITY = mapper.Map<CM_CITY>(city);
                unitOfWork.Repository<CM_CITY>().Insert(CM_CITY);
                unitOfWork.Save();
            }
        }

        public void Update(CityMaster city)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_CITY CM_CITY = mapper.Map<CM_CITY>(city);
                unitOfWork.Repository<CM_CITY>().Update(CM_CITY);
                unitOfWork.Save();
            }
        }

        public List<CityMaster> GetAllCity()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_CITY> cities = unitOfWork.Repository<CM_CITY>().GetAll().OrderBy(m => m.CITYNAME).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetAllCityByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_CITY> cities = unitOfWork.Repository<CM_CITY>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status )).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public bool IsCityNameAllow(string cityName, int cityId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_CITY CM_CITY = (CM_CITY)unitOfWork.Repository<CM_CITY>().GetAll().Where(m => m.CITYNAME == cityName && m.CITY_ID != cityId).FirstOrDefault();
                bool returnValue = true;
                if (CM_CITY != null)
                {
                    returnValue = false;
                }
                return returnValue;
            }
        }

        public List<CityMaster> GetAllCityByDistrictId(int districtId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_CITY> cities = unitOfWork.Repository<CM_CITY>().GetAll().Where(m=>m.ISACTIVE == "Y" && m.DISTRICT_ID == districtId).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public CityMaster GetCityByDealerId(int dealerId)
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                var query = unitOfWork.Repository<CM_CITY>().GetAll()
                         .Join(unitOfWork.Repository<ADM_DEALER_ADDRESS>().GetAll(),
                             city => city.CITY_ID,
                             dealeraddress => dealeraddress.CITY_ID,
                             (city, dealeraddress) => new { city, dealeraddress })
                         .Where(h => h.dealeraddress.DEALER_ID == dealerId && h.dealeraddress.IS_DEFAULT == "Y")
                         .Select(h => new { h.city }).FirstOrDefault();

                return mapper.Map<CM_CITY, CityMaster>(query.city);
            }
        }

        public List<CityClassMaster> GetAllCityClassByStatus(string status)
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                List<MST_CITYCLASS> cities = unitOfWork.Repository<MST_CITYCLASS>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<MST_CITYCLASS>, List<CityClassMaster>>(cities);
            }
        }

        public bool IsProspectCodeExist(string code)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                bool returnValue = (PROSPECT_HDR)(object)unitOfWork.Repository<PROSPECT_HDR>().GetAll() != null ? true : false;
                return returnValue;
            }
        }
    }
}
