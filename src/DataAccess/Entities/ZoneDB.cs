/*
 * Maintains zones and the link rows that tie each zone to its states, and answers the lookups used
 * when editing them. Writes go through CM_ZONE and CM_ZONE_STATE in one UnitOfWork per call. The
 * zone row is saved first, then its state links are inserted or replaced one at a time, each
 * followed by Save. The read methods join zones with countries, or links with states, before
 * mapping. One lookup instead runs a SQL routine that returns StateMaster rows directly.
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
    public class ZoneDB : IZoneDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        public void Insert(ZoneMaster zone)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_ZONE model = mapper.Map<ZoneMaster, CM_ZONE>(zone);

                unitOfWork.Repository<CM_ZONE>().Insert(model);

                unitOfWork.Save();
                // ZONE_ID is read only after Save, so the links use whatever key the zone model
                // holds once it has been saved.
                int zone_id = model.ZONE_ID;

                // selectedStateIdList holds state ids as strings and must not be null;
                // Convert.ToInt32 throws FormatException on a non-numeric entry.
                foreach (string state_Id in zone.selectedStateIdList)
                {
                    CM_ZONE_STATE model_ZoneState = new CM_ZONE_STATE();
                    model_ZoneState.STATE_ID = Convert.ToInt32(state_Id);
                    model_ZoneState.ZONE_ID = zone_id;

                    unitOfWork.Repository<CM_ZONE_STATE>().Insert(model_ZoneState);

                    // Save runs once for each link, so every state link is written by its own
                    // call.
                    unitOfWork.Save();

                }


            }
        }

        public void Update(ZoneMaster zone)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_ZONE model = mapper.Map<ZoneMaster, CM_ZONE>(zone);

                unitOfWork.Repository<CM_ZONE>().Update(model);

                unitOfWork.Save();

                // Links in zoneStateMasterList are deleted first and those in
                // selectedzoneStateMasterList inserted afterwards, so a state found in both lists
                // stays linked. Example: old links {1, 2} and selection {2, 3} delete 1 and 2,
                // then insert 2 and 3, leaving {2, 3}. A null list skips its step.
                if (zone.zoneStateMasterList != null)
                {
                    foreach (ZoneStateMaster _zonestate in zone.zoneStateMasterList)
                    {
                        CM_ZONE_STATE model_ZoneState = mapper.Map<ZoneStateMaster, CM_ZONE_STATE>(_zonestate);
                        unitOfWork.Repository<CM_ZONE_STATE>().Delete(model_ZoneState);
                        unitOfWork.Save();
                    }
                }

                if (zone.selectedzoneStateMasterList != null)
                {
                    foreach (ZoneStateMaster _zonestate in zone.selectedzoneStateMasterList)
                    {
                        // Each selected entry is mapped as a whole and nothing here sets its
                        // ZONE_ID, so the caller must already have set it to this zone.
                        CM_ZONE_STATE model_ZoneState = mapper.Map<ZoneStateMaster, CM_ZONE_STATE>(_zonestate);
                        unitOfWork.Repository<CM_ZONE_STATE>().Insert(model_ZoneState);
                        unitOfWork.Save();
                    }
                }
            }
        }

        public ZoneMaster GetByZoneId(int zone_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_ZONE model = unitOfWork.Repository<CM_ZONE>().GetById(zone_id);
                return mapper.Map<CM_ZONE, ZoneMaster>(model);

            }
        }

        public List<ZoneMaster> GetZoneList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var zonelist = unitOfWork.Repository<CM_ZONE>().GetAll();

                var countrylist = unitOfWork.Repository<CM_COUNTRY>().GetAll();

                // This is an inner join on COUNTRY_ID, so a zone with no matching country row is
                // left out. Zones are included whatever their ISACTIVE value.
                var zonelists = (from zone in zonelist
                                 join country in countrylist on zone.COUNTRY_ID equals country.COUNTRY_ID
                                 select new { zonemanager = zone, countryname = country.COUNTRYNAME }).ToList();
                List<ZoneMaster> _zonelist = new List<ZoneMaster>();
                if (zonelists != null)
                {
                    foreach (var zone in zonelists)
                    {
                        ZoneMaster _zone = mapper.Map<CM_ZONE, ZoneMaster>(zone.zonemanager);
                        // CountryName comes from the joined country and is set after mapping.
                        _zone.CountryName = zone.countryname;
                        _zonelist.Add(_zone);
                    }
                }
                return _zonelist;
            }
        }



        public bool IsZoneNameAllow(string zoneName, int zoneId, int countryID)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A name only needs to be unique within one country, and the zone's own id is
                // excluded. Example: if zone 4 in country 1 holds the name, (name, 4, 1) and
                // (name, 9, 2) return true, but (name, 9, 1) returns false.
                var zone = unitOfWork.Repository<CM_ZONE>()
                      .GetAll().Where(m => m.ZONENAME == zoneName && m.COUNTRY_ID == countryID && m.ZONE_ID != zoneId).FirstOrDefault();
                bool isZoneNameAllow = true;
                if (zone != null)
                {
                    isZoneNameAllow = false;
                }
                return isZoneNameAllow;
            }
        }

        public List<ZoneStateMaster> getZoneStatesByZonId(int zone_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var zonestate = unitOfWork.Repository<CM_ZONE_STATE>().GetAll();
                var state = unitOfWork.Repository<CM_STATE>().GetAll();

                // Keeps only the links of zone_id whose state row exists; ZoneStateName is filled
                // from the joined STATENAME.
                var zonestatewisestate = (from zone in zonestate
                                          join sta in state on zone.STATE_ID equals sta.STATE_ID
                                          where zone.ZONE_ID == zone_id
                                          select new { zonestatemanager = zone, statename = sta.STATENAME }).ToList();
                List<ZoneStateMaster> _zonestatelist = new List<ZoneStateMaster>();
                if (zonestatewisestate != null)
                {
                    foreach (var zonestate_ in zonestatewisestate)
                    {
                        ZoneStateMaster _zone_state = mapper.Map<CM_ZONE_STATE, ZoneStateMaster>(zonestate_.zonestatemanager);
                        _zone_state.ZoneStateName = zonestate_.statename;
                        _zonestatelist.Add(_zone_state);
                    }
                }
                return _zonestatelist;
            }
        }


        public List<ZoneMaster> GetAllZoneByCountryId(int CountryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Returns only the country's zones whose ISACTIVE is exactly "Y", each mapped in
                // turn.
                List<CM_ZONE> zonelist = unitOfWork.Repository<CM_ZONE>().GetAll().Where(zone => zone.COUNTRY_ID == CountryId && zone.ISACTIVE == "Y").ToList();

                List<ZoneMaster> _zonelist = new List<ZoneMaster>();
                if (zonelist != null)
                {
                    foreach (CM_ZONE mzone in zonelist)
                    {
                        ZoneMaster _zone = mapper.Map<CM_ZONE, ZoneMaster>(mzone);
                        _zonelist.Add(_zone);
                    }
                }
                return _zonelist;
            }
        }

        public List<StateMaster> GetStateByCountryIdNotInExistingZone(int CountryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter spCountryId = new SqlParameter("@COUNTRYID", CountryId);
                // The SQL text names @COUNTRYID, which spCountryId binds. Rows come back as
                // StateMaster directly, so the shared mapper is not used.
                var stateList = unitOfWork.Repository<StateMaster>().GetEntityByExecuteSql("USP_GETSTATEBYCOUNTRYIDNOTINEXISTINGZONE @COUNTRYID", spCountryId).ToList();
                return stateList;
            }
        }
    }
}
