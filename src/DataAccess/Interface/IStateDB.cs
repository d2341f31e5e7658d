/*
 * Declares create, update and lookup operations for StateMaster records, with filters by country
 * id and by zone id.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IStateDB
    {
        void Insert(StateMaster statemater);

        void Update(StateMaster statemater);

        StateMaster GetByStateId(int state_id);

        List<StateMaster> GetStateList();

        List<StateMaster> GetAllState();

        /// <summary>
        /// Takes the name together with a state id and answers with a bool.
        /// </summary>
        bool IsStateNameAllow(string stateName, int stateId);

        List<StateMaster> GetAllStateByCountryId(int countryId);

        List<StateMaster> GetAllStateByZoneId(int ZoneId);
    }
}
