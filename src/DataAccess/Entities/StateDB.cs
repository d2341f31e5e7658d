/*
 * Reads and writes states (CM_STATE rows) as StateMaster objects, with each call in its own unit
 * of work and using the shared static mapper. Inserts and updates map the StateMaster straight to
 * a row. Lookups either map rows directly or join to CM_COUNTRY or CM_ZONE_STATE to add country
 * data or filter by zone. The country and zone lists include only active states, GetAllState
 * returns every state, and GetStateList returns every state that has a matching country.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Entities
{
    public class StateDB : IStateDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        public void Insert(StateMaster state)
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                CM_STATE dbstate = mapper.Map<StateMaster, CM_STATE>(state);
                Uow.Repository<CM_STATE>().Insert(dbstate);
                Uow.Save();
            }
        }

        public void Update(StateMaster state)
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                CM_STATE dbstate = mapper.Map<StateMaster, CM_STATE>(state);
                Uow.Repository<CM_STATE>().Update(dbstate);
                Uow.Save();
            }
        }

        /// <summary>
        /// Because of the inner join, a state whose COUNTRY_ID has no CM_COUNTRY row is treated as
        /// not found. In that case, or when state_id does not exist, a new empty StateMaster is
        /// returned rather than null.
        /// </summary>
        public StateMaster GetByStateId(int state_id)
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                var state = Uow.Repository<CM_STATE>().GetAll();
                var country = Uow.Repository<CM_COUNTRY>().GetAll();
                var statesWithCountry =
                from state1 in state
                join country1 in country on state1.COUNTRY_ID equals country1.COUNTRY_ID
                where state1.STATE_ID == state_id
                select new { StateMaster = state1, CountryId = country1.COUNTRY_ID };
                var record = statesWithCountry.FirstOrDefault();

                StateMaster stateM = new StateMaster();
                if (record != null)
                {
                    stateM = mapper.Map<DataAccess.Model.CM_STATE, StateMaster>(record.StateMaster);
                    // COUNTRY_ID is set from the joined country row after mapping, overwriting
                    // whatever the mapper copied.
                    stateM.COUNTRY_ID = record.CountryId;
                }

                return stateM;
            }
        }

        public List<StateMaster> GetAllState()
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                List<CM_STATE> states = Uow.Repository<CM_STATE>().GetAll().ToList();
                return mapper.Map<List<CM_STATE>, List<StateMaster>>(states);
            }
        }

        public List<StateMaster> GetStateList()
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                var state = Uow.Repository<CM_STATE>().GetAll();
                var country = Uow.Repository<CM_COUNTRY>().GetAll();
                // Inner join: states without a matching country are left out, and each result
                // carries the country's COUNTRYNAME in CountryName.
                var statesWithCountry =
                from state1 in state
                join country1 in country on state1.COUNTRY_ID equals country1.COUNTRY_ID
                select new { StateMaster = state1, CountryName = country1.COUNTRYNAME };
                // ToList runs the join query while the unit of work is still open.
                var states = statesWithCountry.ToList();

                List<StateMaster> listState = new List<StateMaster>();
                if (states != null)
                {
                    foreach (var item in states)
                    {
                        StateMaster stateM = new StateMaster();
                        stateM = mapper.Map<DataAccess.Model.CM_STATE, StateMaster>(item.StateMaster);
                        stateM.CountryName = item.CountryName;
                        listState.Add(stateM);
                    }
                }

                return listState;
            }
        }
        /// <summary>
        /// Returns true when no other state (STATE_ID other than stateId) has this name, so a true
        /// result here means the name is free. This is the reverse of RoleDB.IsRoleNameAllow, which
        /// returns true when a match exists.
        /// </summary>
        public bool IsStateNameAllow(string stateName, int stateId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var result = uow.Repository<DataAccess.Model.CM_STATE>().GetAll().Where(m => m.STATENAME == stateName && m.STATE_ID != stateId).FirstOrDefault();
                bool ResultState = true;
                if (result != null)
                {
                    ResultState = false;
                }
                return ResultState;
            }
        }

        public List<StateMaster> GetAllStateByCountryId(int countryId)
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                // Only states whose ISACTIVE is "Y" and that belong to countryId are returned; an
                // unknown country yields an empty list.
                List<CM_STATE> states = Uow.Repository<CM_STATE>().GetAll().Where(m => m.ISACTIVE == "Y" && m.COUNTRY_ID == countryId).ToList();
                return mapper.Map<List<CM_STATE>, List<StateMaster>>(states);
            }
        }

        public List<StateMaster> GetAllStateByZoneId(int ZoneId)
        {
            using (IUnitOfWork Uow = new UnitOfWork())
            {
                // States are matched to the zone through the CM_ZONE_STATE link rows, keeping
                // active states only; a state linked to the zone by more than one row appears once
                // per row.
                List<CM_STATE> states = (from state in Uow.Repository<CM_STATE>().GetAll()
                                         join zoneState in Uow.Repository<CM_ZONE_STATE>().GetAll() on state.STATE_ID equals zoneState.STATE_ID
                                         where state.ISACTIVE == "Y" && zoneState.ZONE_ID == ZoneId
                                         select state).ToList();
                return mapper.Map<List<CM_STATE>, List<StateMaster>>(states);
            }
        }
    }
}
