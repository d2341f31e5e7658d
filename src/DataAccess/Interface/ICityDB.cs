/*
 * Declares the city data-access contract: insert and update of CityMaster, single lookups by city
 * id or dealer id, and list lookups filtered by district, status, country, zone, state, territory
 * or user. It also exposes city class lookup by status and two boolean checks, one on a city name
 * paired with a city id and one on a prospect code.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface ICityDB
    {
        void Insert(CityMaster citymaster);
        void Update(CityMaster citymaster);
        CityMaster GetByCityId(int city_id);
        List<CityMaster> GetAllCity();
        List<CityMaster> GetCityList();
        bool IsCityNameAllow(string cityName, int cityId);
        List<CityMaster> GetAllCityByDistrictId(int districtId);
        List<CityMaster> GetAllCityByStatus(string status);
        List<CityMaster> GetAllCityByCountryId(int CountryId);
        List<CityMaster> GetAllCityByZoneId(int id);
        List<CityMaster> GetAllCityByStateId(int id);
        List<CityMaster> GetAllCityByTerritoryId(int id);
        List<CityMaster> GetAllCityByUserId(int UserId);
        CityMaster GetCityByDealerId(int dealerId);
        List<CityClassMaster> GetAllCityClassByStatus(string status);
        bool IsProspectCodeExist(string code);
    }
}
