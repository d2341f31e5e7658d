/*
 * Declares the country data-access contract: insert, update, lookup by id, a full list, a list by
 * status, and a name check paired with a country id.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ICountryDB
    {
        void Insert(CountryMaster countrymater);
        void Update(CountryMaster countrymater);
        CountryMaster GetByCountryId(int country_id);
        List<CountryMaster> GetCountryList();
        List<CountryMaster> GetAllCountryByStatus(string status);
        bool IsCountryNameAllow(string countryName, int countryId);
    }
}
