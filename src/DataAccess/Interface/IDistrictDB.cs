/*
 * Declares the district data-access contract: insert, update, lookup by id, two unfiltered lists,
 * a name check paired with a district id, and list lookups filtered by state, country, territory
 * or zone.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IDistrictDB
    {
        void Insert(DistrictMaster districtmaster);
        void Update(DistrictMaster districtmaster);
        DistrictMaster GetByDistrictId(int district_id);
        List<DistrictMaster> GetAllDistrict();
        List<DistrictMaster> GetDistrictList();
        bool IsDistrictNameAllow(string districtName, int districtId);
        List<DistrictMaster> GetAllDistrictByStateId(int stateId);
        List<DistrictMaster> GetAllDistrictByCountryId(int CountryId);
        List<DistrictMaster> GetAllDistrictByTerritoryId(int TerritoryId);
        List<DistrictMaster> GetAllDistrictByZoneId(int ZoneId);
    }
}
