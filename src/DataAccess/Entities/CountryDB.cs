/*
 * Reads and writes country rows. Each method opens its own UnitOfWork in a using block, works
 * through the CM_COUNTRY repository and disposes the unit before returning, so no state is kept
 * between calls. Rows become CountryMaster objects, and back again, through the shared static
 * mapper. The two writes call Save once, after their single insert or update.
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
    public class CountryDB : ICountryDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;
     
        public List<CountryMaster> GetCountryList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_COUNTRY> listCountry = unitOfWork.Repository<CM_COUNTRY>()
                                              .GetAll().ToList();

                return mapper.Map<List<CM_COUNTRY>, List<CountryMaster>>(listCountry);
            }
        }

        public List<CountryMaster> GetAllCountryByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // ISACTIVE must equal status exactly; an empty or null status gets no special
                // treatment here.
                List<CM_COUNTRY> listCountry = unitOfWork.Repository<CM_COUNTRY>()
                                              .GetAll().Where(m => m.ISACTIVE == status).ToList();

                return mapper.Map<List<CM_COUNTRY>, List<CountryMaster>>(listCountry);
            }
        }

        public bool IsCountryNameAllow(string countryName, int countryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A match with a different COUNTRY_ID means the name is taken, and leaving out
                // countryId lets a record being edited keep its own name. Example: if country 5
                // holds the name, (name, 5) returns true and (name, 7) returns false.
                var country = unitOfWork.Repository<CM_COUNTRY>()
                                              .GetAll().Where(m => m.COUNTRYNAME == countryName && m.COUNTRY_ID != countryId).FirstOrDefault();

                bool isCountryNameAllow = true;
                if (country != null)
                {
                    isCountryNameAllow = false;
                }

                return isCountryNameAllow;
            }
        }

        public void Insert(CountryMaster country)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_COUNTRY model = mapper.Map<CM_COUNTRY>(country);
                unitOfWork.Repository<CM_COUNTRY>().Insert(model);

                unitOfWork.Save();
            }
        }

        public void Update(CountryMaster country)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The whole CountryMaster is mapped onto a new CM_COUNTRY, so every mapped column
                // of the update takes its value from the argument.
                CM_COUNTRY model = mapper.Map<CM_COUNTRY>(country);
                unitOfWork.Repository<CM_COUNTRY>().Update(model);

                unitOfWork.Save();
            }
        }

        public CountryMaster GetByCountryId(int country_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_COUNTRY model = unitOfWork.Repository<CM_COUNTRY>().GetById(country_id);
                return mapper.Map<CountryMaster>(model);
            }
        }
    }
}
