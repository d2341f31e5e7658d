/*
 * Reads and writes territory records and the link rows that tie each territory to its districts,
 * converting between database entities and business objects with a shared AutoMapper instance.
 * Each public method opens its own UnitOfWork in a using block, so no database state carries over
 * between calls. Insert saves the territory before writing its district links so that the links
 * can use the saved TERRITORY_ID. Update rewrites the territory row, deletes the link rows the
 * caller passes in and then inserts the selected ones. The query methods join territory, link,
 * district and country rows in LINQ and fill in the district name, state id or country name by
 * hand after mapping.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq; 

namespace DataAccess.Entities
{
    public class TerritoryDB : ITerritoryDB
    {
        /// <summary>
        /// Static, so every instance and every call uses the one mapper taken from
        /// MapperSetting.Current.Setting when the type is first initialized.
        /// </summary>
        static IMapper mapper = MapperSetting.Current.Setting;
        public void Insert(TerritoryMaster territory)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var Territory = mapper.Map<CM_TERRITORY>(territory);
                unitOfWork.Repository<CM_TERRITORY>().Insert(Territory);
                // This Save must come before TERRITORY_ID is read below, so that the link rows get
                // the id the save left on the entity.
                unitOfWork.Save();
              
                    int TerritoryId = Territory.TERRITORY_ID;
                    // Each entry must be a decimal integer string, or Convert.ToInt32 throws
                    // FormatException. Each link is saved on its own, so by the time an entry
                    // fails, the territory row and any earlier links are already stored.
                    foreach (string districtId in territory.selectedDistrictIdList)
                    {
                        var districtTerritory = new CM_TERRITORY_DISTRICT()
                        {
                            TERRITORY_ID = TerritoryId,
                            DISTRICT_ID = Convert.ToInt32(districtId)
                        };
                        unitOfWork.Repository<CM_TERRITORY_DISTRICT>().Insert(districtTerritory);
                        unitOfWork.Save();
                }
            }

        }



        public void Update(TerritoryMaster territory)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The whole business object is mapped and passed to Update, so the values on the
                // mapped entity replace the stored row.
                var TerritoryToUpdate = mapper.Map<TerritoryMaster, CM_TERRITORY>(territory);
                unitOfWork.Repository<CM_TERRITORY>().Update(TerritoryToUpdate);
                unitOfWork.Save();

                //Remove existing Districts and add selected Districts for Territory
                if (territory.TerritoryDistrictList != null)
                {
                    // The links to delete come from the caller's TerritoryDistrictList and are not
                    // read from the database. The caller must therefore pass the current links,
                    // for example those from GetTerritoryDistrictByTerritoryId. If the list is
                    // null, no link is removed.
                    foreach (var existingTerritoryDistrictMaster in territory.TerritoryDistrictList)
                    {

                        var territoryDistrict = mapper.Map<TerritoryDistrictMaster, CM_TERRITORY_DISTRICT>(existingTerritoryDistrictMaster);
                        unitOfWork.Repository<CM_TERRITORY_DISTRICT>().Delete(territoryDistrict);
                        unitOfWork.Save();
                    }
                }
                if (territory.SelectedTerritoryDistrictMasterList != null)
                {
                    // Inserts run after all the deletes, so a district that appears in both lists
                    // ends up linked once. If this list is null, the territory is left with no
                    // links whenever the delete list was given.
                    foreach (var selectedDistrictMaster in territory.SelectedTerritoryDistrictMasterList)
                    {
                        var territoryDistrict = mapper.Map<TerritoryDistrictMaster, CM_TERRITORY_DISTRICT>(selectedDistrictMaster);
                        unitOfWork.Repository<CM_TERRITORY_DISTRICT>().Insert(territoryDistrict);
                        unitOfWork.Save();
                    }
                }

            }




        }

        /// <summary>
        /// Name: GetByTerritoryId
        /// </summary>
        /// <param name="territory_id"></param>
        /// <returns></returns>
        public TerritoryMaster GetByTerritoryId(int territory_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_TERRITORY territory = unitOfWork.Repository<CM_TERRITORY>().GetById(territory_id);
                return mapper.Map<CM_TERRITORY, TerritoryMaster>(territory);
            }
        }

        /// <summary>
        /// Get District By Territory Id
        /// </summary>
        /// <param name="TerritoryId"></param>
        /// <returns></returns>
        public List<TerritoryDistrictMaster> GetTerritoryDistrictByTerritoryId(int TerritoryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var territoryDistrict = unitOfWork.Repository<CM_TERRITORY_DISTRICT>().GetAll();
                var district = unitOfWork.Repository<CM_DISTRICT>().GetAll();
                // The inner join drops any link row whose DISTRICT_ID matches no district. Each
                // result pairs the link row with its district name, and the name is copied onto
                // the mapped object below.
                var TerritoryDistrictList = (from TerritoryDistrict in territoryDistrict
                                             join District in district on TerritoryDistrict.DISTRICT_ID equals District.DISTRICT_ID
                                             where TerritoryDistrict.TERRITORY_ID == TerritoryId
                                             select new
                                             {
                                                 TerritoryDistrictList = TerritoryDistrict,
                                                 DistrictName = District.DISTRICTNAME
                                             }).ToList();

                var territoryDistrictMasters = new List<TerritoryDistrictMaster>();

                // ToList never returns null, so this block always runs. A territory with no links
                // gives an empty list.
                if (TerritoryDistrictList != null)
                {
                    foreach (var item in TerritoryDistrictList)
                    {
                        var TerritoryDistrictMaster = mapper.Map<CM_TERRITORY_DISTRICT, TerritoryDistrictMaster>(item.TerritoryDistrictList);
                        TerritoryDistrictMaster.TerritoryDistrictName = item.DistrictName;
                        territoryDistrictMasters.Add(TerritoryDistrictMaster);
                    }
                }
                return territoryDistrictMasters;
            }
        }

        /// <summary>
        /// Get District list By Country Id which are not already existing into territory relation table
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public List<DistrictMaster> GetDistrictByCountryIdNotInExistingTerritory(int countryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The country id is sent as a SqlParameter to the stored procedure and is not
                // written into the command text. The rows are read straight into DistrictMaster
                // objects, without the mapper.
                var districtmaster = unitOfWork.Repository<DistrictMaster>().GetEntityByExecuteSql("USP_GETDISTRICTBYCOUNTRYIDNOTINEXISTINGTERRITORY @COUNTRYID",
                  new SqlParameter("@COUNTRYID", countryId)).ToList();
                return districtmaster;
            }
        }

        /// <summary>
        /// Name:Get All Territories
        /// </summary>
        /// <returns></returns>
        public List<TerritoryMaster> GetAllTerritory()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Returns territories whatever their ISACTIVE value, unlike the by-state and
                // by-country queries further down, which keep only the "Y" rows.
                List<CM_TERRITORY> territory = unitOfWork.Repository<CM_TERRITORY>().GetAll().ToList();
                return mapper.Map<List<CM_TERRITORY>, List<TerritoryMaster>>(territory);
            }
        }

        /// <summary>
        /// Name: GetTerritoryList
        /// Gets a list of Territory masters
        /// </summary>
        /// <returns></returns>
        public List<TerritoryMaster> GetTerritoryList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var territory = unitOfWork.Repository<CM_TERRITORY>().GetAll();
                var district = unitOfWork.Repository<CM_DISTRICT>().GetAll();
                var territoryDistrict = unitOfWork.Repository<CM_TERRITORY_DISTRICT>().GetAll();
                // For each territory, the state is the STATE_ID of the first linked district the
                // subquery returns. A territory with no linked districts gets the default value of
                // STATE_ID. If a territory's districts lie in several states, only one state is
                // kept.
                var territoryStateList = (from territories in territory
                                         select new
                                         {
                                             territory = territories,
                                             state = (from td in territoryDistrict join d in district on td.DISTRICT_ID equals d.DISTRICT_ID
                                                      where td.TERRITORY_ID == territories.TERRITORY_ID select d.STATE_ID).FirstOrDefault()
                                         }
                              ).ToList();
                var country = unitOfWork.Repository<CM_COUNTRY>().GetAll();

                // The inner join on COUNTRY_ID leaves out any territory whose country id matches
                // no country row.
                var territoryCountryList = (from territories in territoryStateList
                                         join countries in country
                                         on territories.territory.COUNTRY_ID equals countries.COUNTRY_ID
                                         select new
                                         {
                                             territory = territories.territory,
                                             state = territories.state,
                                             countryName = countries.COUNTRYNAME

                                         })
                              .ToList();


                List<TerritoryMaster> territoryMasters = new List<TerritoryMaster>();
                // ToList never returns null, so this check always passes.
                if (territoryCountryList != null)
                {
                    foreach (var item in territoryCountryList)
                    {
                        TerritoryMaster _territoryMaster = new TerritoryMaster();
                        _territoryMaster = mapper.Map<CM_TERRITORY, TerritoryMaster>(item.territory);
                        // SelectedStateId and CountryName are not set by the mapper and are filled
                        // in here from the joined values.
                        _territoryMaster.SelectedStateId = item.state;
                        _territoryMaster.CountryName = item.countryName;                      

                        territoryMasters.Add(_territoryMaster);
                    }
                }
                return territoryMasters;
            }
        }

        /// <summary>
        /// Name: IsTerritoryNameAllow
        /// Function for check if Territory Name Allow to store in database
        /// </summary>
        /// <param name="territoryName"></param>
        /// <returns></returns>
        public bool IsTerritoryNameAllow(string territoryName, int territoryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Any other territory with the same name blocks the name, and the row whose id
                // equals territoryId is skipped. For example, if "North" is held by territory 5,
                // then ("North", 5) returns true and ("North", 7) returns false.
                var _TerritoryRow = unitOfWork.Repository<CM_TERRITORY>().GetAll().
                       Where(m => m.TERRITORYNAME == territoryName && m.TERRITORY_ID != territoryId).FirstOrDefault();
                bool _isAllow = true;
                if (_TerritoryRow != null)
                {
                    _isAllow = false;
                }
                return _isAllow;

            }
        }
        /// <summary>
        /// Name: GetAllTerritoryByStateId
        /// </summary>
        /// <param name="stateId"></param>
        /// <returns></returns>
        public List<TerritoryMaster> GetAllTerritoryByStateId(int stateId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Collects the ids of territories that have at least one district in the given
                // state. A territory whose districts span several states is returned for each of
                // those states.
                var stateTerritoryIds = from td in unitOfWork.Repository<CM_TERRITORY_DISTRICT>().GetAll()
                                        join d in unitOfWork.Repository<CM_DISTRICT>().GetAll() on td.DISTRICT_ID equals d.DISTRICT_ID
                                        where d.STATE_ID == stateId select td.TERRITORY_ID;
                // The cast to int? matches the element type of stateTerritoryIds, which Contains
                // needs. The filter runs over territory rows, so a territory appears once even if
                // it has several districts in the state.
                List<CM_TERRITORY> territories = unitOfWork.Repository<CM_TERRITORY>().GetAll().Where(m => m.ISACTIVE == "Y"
                && stateTerritoryIds.Contains((int?)m.TERRITORY_ID)).ToList();
                return mapper.Map<List<CM_TERRITORY>,
                List<TerritoryMaster>>(territories);
            }
        }
        /// <summary>
        /// Name: GetAllTerritoryByCountryId
        /// </summary>
        /// <param name="CountryId"></param>
        /// <returns></returns>
        public List<TerritoryMaster> GetAllTerritoryByCountryId(int CountryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Filters on the territory's own COUNTRY_ID and ignores district links, so an
                // active territory with no districts is still returned.
                List<CM_TERRITORY> territories = unitOfWork.Repository<CM_TERRITORY>().GetAll().Where(m => m.ISACTIVE == "Y"
                 && m.COUNTRY_ID == CountryId).ToList();
                return mapper.Map<List<CM_TERRITORY>,
                List<TerritoryMaster>>(territories);
            }
        }
    }
}
