/*
 * Reads and writes city records, plus a few related lookups, for the business layer by mapping
 * between CityMaster or CityClassMaster objects and the CM_CITY and MST_CITYCLASS entities. Every
 * method opens its own UnitOfWork in a using block, queries or changes repositories through it,
 * and disposes it before returning, so no state is kept between calls. Writes go through the
 * entity repository and are committed by Save. Reads build the result list with ToList while the
 * unit of work is still open, then map the entities to business objects with one shared AutoMapper
 * instance.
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
    public class CityDB : ICityDB
    {

        /// <summary>
        /// Static, so one mapper from the shared MapperSetting configuration serves every CityDB
        /// instance and every call.
        /// </summary>
        static readonly IMapper mapper = MapperSetting.Current.Setting;
          
        public void Insert(CityMaster city)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Maps the business object to a new CM_CITY entity; Save then commits the insert
                // before the unit of work is disposed.
                CM_CITY CM_CITY = mapper.Map<CM_CITY>(city);
                unitOfWork.Repository<CM_CITY>().Insert(CM_CITY);
                unitOfWork.Save();
            }
        }

        public void Update(CityMaster city)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Builds a fresh CM_CITY from the incoming object instead of loading the stored
                // row, and hands it to the repository's Update.
                CM_CITY CM_CITY = mapper.Map<CM_CITY>(city);
                unitOfWork.Repository<CM_CITY>().Update(CM_CITY);
                unitOfWork.Save();
            }
        }

        public CityMaster GetByCityId(int city_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_CITY city = unitOfWork.Repository<CM_CITY>().GetById(city_id);
                return mapper.Map<CM_CITY, CityMaster>(city);
            }
        }

        public List<CityMaster> GetAllCity()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Sorted by CITYNAME before mapping, so callers get cities alphabetically; the
                // list holds cities of any status.
                List<CM_CITY> cities = unitOfWork.Repository<CM_CITY>().GetAll().OrderBy(m => m.CITYNAME).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetCityList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Inner joins walk city to district to state to country, so a city whose district,
                // state or country row has no match is left out of the result.
                var lst = (from city in unitOfWork.Repository<CM_CITY>().GetAll()
                           join district in unitOfWork.Repository<CM_DISTRICT>().GetAll() on city.DISTRICT_ID equals district.DISTRICT_ID
                           join state in unitOfWork.Repository<CM_STATE>().GetAll() on district.STATE_ID equals state.STATE_ID
                           join country in unitOfWork.Repository<CM_COUNTRY>().GetAll() on state.COUNTRY_ID equals country.COUNTRY_ID
                           select new { CityMaster = city, DistrictName = district.DISTRICTNAME, StateName = state.STATENAME, CountryName = country.COUNTRYNAME }).ToList();
                // The mapper fills only the city's own fields; the three names from the joined
                // rows are copied onto each mapped object by hand.
                List<CityMaster> cities = new List<CityMaster>();
                foreach (var item in lst)
                {
                    CityMaster city = mapper.Map<CM_CITY, CityMaster>(item.CityMaster);
                    city.DistrictName = item.DistrictName;
                    city.StateName = item.StateName;
                    city.CountryName = item.CountryName;
                    cities.Add(city);
                }
                return cities;
            }
        }

        public List<CityMaster> GetAllCityByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status turns the condition into a comparison of ISACTIVE with
                // itself, so the status does not narrow the rows; a status of "Y" keeps only rows
                // whose ISACTIVE is "Y".
                List<CM_CITY> cities = unitOfWork.Repository<CM_CITY>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status )).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        /// <summary>
        /// Returns true when no other city already uses cityName. The row with the given cityId is
        /// excluded, so an edit may keep its own name: with city 5 named "Pune", ("Pune", 5) gives
        /// true and ("Pune", 7) gives false.
        /// </summary>
        public bool IsCityNameAllow(string cityName, int cityId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_CITY CM_CITY = unitOfWork.Repository<CM_CITY>().GetAll().Where(m => m.CITYNAME == cityName && m.CITY_ID != cityId).FirstOrDefault();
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
                // Returns only active cities ("Y") in the given district.
                List<CM_CITY> cities = unitOfWork.Repository<CM_CITY>().GetAll().Where(m=>m.ISACTIVE == "Y" && m.DISTRICT_ID == districtId).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetAllCityByCountryId(int CountryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A city has no direct country link, so the country is reached through its
                // district's state; only the city's ISACTIVE flag is checked, not those of the
                // district or state.
                List<CM_CITY> cities = (from city in unitOfWork.Repository<CM_CITY>().GetAll()
                                        join district in unitOfWork.Repository<CM_DISTRICT>().GetAll() on city.DISTRICT_ID equals district.DISTRICT_ID
                                        join state in unitOfWork.Repository<CM_STATE>().GetAll() on district.STATE_ID equals state.STATE_ID
                                        where city.ISACTIVE == "Y" && state.COUNTRY_ID == CountryId
                                        select city).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetAllCityByZoneId(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Zones are tied to states through CM_ZONE_STATE, so the city is matched through
                // its district's STATE_ID; each matching link row yields one city, so a state
                // linked to the same zone twice gives its cities twice.
                List<CM_CITY> cities = (from city in unitOfWork.Repository<CM_CITY>().GetAll()
                                        join district in unitOfWork.Repository<CM_DISTRICT>().GetAll() on city.DISTRICT_ID equals district.DISTRICT_ID
                                        join zoneState in unitOfWork.Repository<CM_ZONE_STATE>().GetAll() on district.STATE_ID equals zoneState.STATE_ID
                                        where city.ISACTIVE == "Y" && zoneState.ZONE_ID == id
                                        select city).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetAllCityByStateId(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Matches cities whose district belongs to the given state; only cities with
                // ISACTIVE "Y" are kept.
                List<CM_CITY> cities = (from city in unitOfWork.Repository<CM_CITY>().GetAll()
                                        join district in unitOfWork.Repository<CM_DISTRICT>().GetAll() on city.DISTRICT_ID equals district.DISTRICT_ID
                                        where city.ISACTIVE == "Y" && district.STATE_ID == id
                                        select city).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetAllCityByTerritoryId(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Territories are tied to districts through CM_TERRITORY_DISTRICT, so cities are
                // matched by their DISTRICT_ID against the territory's districts.
                List<CM_CITY> cities = (from city in unitOfWork.Repository<CM_CITY>().GetAll()
                                        join territoryDistrict in unitOfWork.Repository<CM_TERRITORY_DISTRICT>().GetAll() on city.DISTRICT_ID equals territoryDistrict.DISTRICT_ID
                                        where city.ISACTIVE == "Y" && territoryDistrict.TERRITORY_ID == id
                                        select city).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public List<CityMaster> GetAllCityByUserId(int UserId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Both the city and the user's area row must be active; a city appears once for
                // each active area row the user has for it.
                List<CM_CITY> cities = (from city in unitOfWork.Repository<CM_CITY>().GetAll()
                                        join userArea in unitOfWork.Repository<ADM_USER_AREA>().GetAll() on city.CITY_ID equals userArea.CITY_ID
                                        where city.ISACTIVE == "Y" && userArea.ISACTIVE == "Y" && userArea.USER_ID == UserId
                                        select city).ToList();
                return mapper.Map<List<CM_CITY>, List<CityMaster>>(cities);
            }
        }

        public CityMaster GetCityByDealerId(int dealerId)
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                // Joins cities to dealer addresses on CITY_ID and keeps only the dealer's address
                // flagged IS_DEFAULT "Y"; FirstOrDefault takes one match without any ordering if
                // several exist.
                var query = unitOfWork.Repository<CM_CITY>().GetAll()
                         .Join(unitOfWork.Repository<ADM_DEALER_ADDRESS>().GetAll(),
                             city => city.CITY_ID,
                             dealeraddress => dealeraddress.CITY_ID,
                             (city, dealeraddress) => new { city, dealeraddress })
                         .Where(h => h.dealeraddress.DEALER_ID == dealerId && h.dealeraddress.IS_DEFAULT == "Y")
                         .Select(h => new { h.city }).FirstOrDefault();

                // When no default address matches, query is null and the null-conditional passes
                // null to the mapper in place of a city.
                return mapper.Map<CM_CITY, CityMaster>(query?.city);
            }
        }

        public List<CityClassMaster> GetAllCityClassByStatus(string status)
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                // Uses the same null-or-empty status rule as GetAllCityByStatus, here on city
                // class rows.
                List<MST_CITYCLASS> cities = unitOfWork.Repository<MST_CITYCLASS>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<MST_CITYCLASS>, List<CityClassMaster>>(cities);
            }
        }

        public bool IsProspectCodeExist(string code)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Reports whether any PROSPECT_HDR row has exactly this PROSPECTCODE; the first
                // match is enough, and no match gives false.
                bool returnValue = unitOfWork.Repository<PROSPECT_HDR>().GetAll().FirstOrDefault(m => m.PROSPECTCODE == code) != null ? true : false;
                return returnValue;
            }
        }
    }
}
