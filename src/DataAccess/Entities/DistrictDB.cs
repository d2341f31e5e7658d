/*
 * Reads and writes district rows, mapping between DistrictMaster and the CM_DISTRICT entity with
 * one shared AutoMapper instance and a separate unit of work for each call. Beyond add, update and
 * id lookup, it lists districts through joins. One join reaches state and country for display
 * names. Others go through state, territory-district or zone-state links to pick only active
 * districts under a given state, country, territory or zone. The joins are inner joins, so a
 * district with no matching row on the other side is not returned.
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
    public class DistrictDB : IDistrictDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Insert the District
        /// </summary>
        /// <param name="district"></param>
        public void Insert(DistrictMaster district)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Insert and Save run in the same unit of work, so Save must come before the block
                // ends and disposes it.
                var mstdistrict = mapper.Map<CM_DISTRICT>(district);
                uow.Repository<CM_DISTRICT>().Insert(mstdistrict);
                uow.Save(); 
            }
        }

        /// <summary>
        /// Update the District
        /// </summary>
        /// <param name="district"></param>
        public void Update(DistrictMaster district)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The entity is built from the argument rather than loaded, so the caller's id and
                // every mapped field are what the repository's Update receives.
                var mstDistrict = mapper.Map<CM_DISTRICT>(district);
                uow.Repository<CM_DISTRICT>().Update(mstDistrict);
                uow.Save();
            }
        }

        /// <summary>
        /// Get the District by DistrictId
        /// </summary>
        /// <param name="district_id"></param>
        /// <returns></returns>
        public DistrictMaster GetByDistrictId(int district_id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var district = uow.Repository<CM_DISTRICT>().GetById(district_id);
                return mapper.Map<CM_DISTRICT, DistrictMaster>(district);
            }
        }

        /// <summary>
        /// Get All the District
        /// </summary>
        /// <returns></returns>
        public List<DistrictMaster> GetAllDistrict()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var lst = uow.Repository<CM_DISTRICT>().GetAll().ToList();
                return mapper.Map<List<CM_DISTRICT>, List<DistrictMaster>>(lst);
            }
        }

        /// <summary>
        /// Get All the District with State and Country
        /// </summary>
        /// <returns></returns>
        public List<DistrictMaster> GetDistrictList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // These are inner joins, so a district whose STATE_ID has no state, or whose
                // state's COUNTRY_ID has no country, is dropped. Each row carries the entity plus
                // the two names so they can be copied onto the business object after mapping.
                var lst = (from district in uow.Repository<CM_DISTRICT>().GetAll()
                           join state in uow.Repository<CM_STATE>().GetAll() on district.STATE_ID equals state.STATE_ID
                           join country in uow.Repository<CM_COUNTRY>().GetAll() on state.COUNTRY_ID equals country.COUNTRY_ID
                           select new { DistrictMaster = district, CountryName = country.COUNTRYNAME, StateName = state.STATENAME }).ToList();
                var data = new List<DistrictMaster>();
                if (lst != null)
                {
                    foreach (var i in lst)
                    {
                        DistrictMaster district = new DistrictMaster();
                        district = mapper.Map<CM_DISTRICT, DistrictMaster>(i.DistrictMaster);
                        // The names are set after mapping because Map returns the object they must
                        // go on. They come from the joined state and country rows, not from
                        // CM_DISTRICT.
                        district.CountryName = i.CountryName;
                        district.StateName = i.StateName;
                        data.Add(district);
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Check whether District allow to save
        /// </summary>
        /// <param name="districtName"></param>
        /// <returns></returns>
        public bool IsDistrictNameAllow(string districtName, int districtId)
        {

            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Here true means the name is free: the method returns false only when a different
                // district already has this exact name. For example, saving district 7 as "North"
                // while district 9 is "North" gives false.
                CM_DISTRICT district = uow.Repository<CM_DISTRICT>().GetAll().Where(m => m.DISTRICTNAME == districtName && m.DISTRICT_ID != districtId).FirstOrDefault();
                bool result = true;
                if (district != null)
                {
                    result = false;
                }               
                return result;
            }
        }

        /// <summary>
        /// Function To Get the List of District By StateId
        /// </summary>
        /// <returns></returns>
        public List<BusinessObject.DistrictMaster> GetAllDistrictByStateId(int stateId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Only active ("Y") districts of the given state are returned, so an unknown state
                // id yields an empty list.
                var lst = uow.Repository<CM_DISTRICT>().GetAll().Where(m => m.ISACTIVE == "Y" && m.STATE_ID == stateId).ToList();
                return mapper.Map<List<CM_DISTRICT>, List<BusinessObject.DistrictMaster>>(lst);

            }
        }


        /// <summary>
        /// Function To Get the List of District By CountryId
        /// </summary>
        /// <returns></returns>
        public List<DistrictMaster> GetAllDistrictByCountryId(int CountryId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Country is reached through the state: each district joins its state, and the
                // state's COUNTRY_ID is matched. A district whose state is missing is never
                // returned.
                var lst = (from district in uow.Repository<CM_DISTRICT>().GetAll()
                           join state in uow.Repository<CM_STATE>().GetAll() on district.STATE_ID equals state.STATE_ID
                           where district.ISACTIVE == "Y" && state.COUNTRY_ID == CountryId
                           select district).ToList();
                return mapper.Map<List<CM_DISTRICT>, List<DistrictMaster>>(lst);
            }
        }

        /// <summary>
        /// Function To Get the List of District By TerritoryId
        /// </summary>
        /// <returns></returns>
        public List<DistrictMaster> GetAllDistrictByTerritoryId(int TerritoryId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The filter goes through the territory-district link table, so a district appears
                // once for each link row that matches the territory.
                var lst = (from district in uow.Repository<CM_DISTRICT>().GetAll()
                           join territoryDistrict in uow.Repository<CM_TERRITORY_DISTRICT>().GetAll() on district.DISTRICT_ID equals territoryDistrict.DISTRICT_ID
                           where district.ISACTIVE == "Y" && territoryDistrict.TERRITORY_ID == TerritoryId
                           select district).ToList();
                return mapper.Map<List<CM_DISTRICT>, List<DistrictMaster>>(lst);
            }
        }

        /// <summary>
        /// Function To Get the List of District By ZoneId
        /// </summary>
        /// <returns></returns>
        public List<DistrictMaster> GetAllDistrictByZoneId(int ZoneId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Zones link to states, not districts, so every active district of every state
                // linked to the zone is returned. Each appears once per matching zone-state row.
                var lst = (from district in uow.Repository<CM_DISTRICT>().GetAll()
                           join zoneState in uow.Repository<CM_ZONE_STATE>().GetAll() on district.STATE_ID equals zoneState.STATE_ID
                           where district.ISACTIVE == "Y" && zoneState.ZONE_ID == ZoneId
                           select district).ToList();
                return mapper.Map<List<CM_DISTRICT>, List<DistrictMaster>>(lst);
            }
        }
    }
}
