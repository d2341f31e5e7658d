using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    /// <summary>
    /// Data-access contract for zones, keyed by an int zone id and grouped by country. Insert and
    /// Update return void, so neither reports a rejected name; IsZoneNameAllow is the member that
    /// answers that. States linked to a zone come back as ZoneStateMaster, while a country's states
    /// outside existing zones come back as StateMaster.
    /// </summary>
    public interface IZoneDB
    {
        /// <summary>
        /// Add New Zone
        /// </summary>
        /// <param name="zonemaster"></param>
        void Insert(ZoneMaster zonemaster);
        /// <summary>
        /// Update the zone
        /// </summary>
        /// <param name="zonemaster"></param>
        void Update(ZoneMaster zonemaster);
        /// <summary>
        /// Getting the Zone by using the zoneid
        /// </summary>
        /// <param name="zone_id"></param>
        /// <returns></returns>
        ZoneMaster GetByZoneId(int zone_id);
        /// <summary>
        /// Getting all Zone
        /// </summary>
        /// <returns></returns>
        List<ZoneMaster> GetZoneList();
        /// <summary>
        /// Checks whether the given zone name may be used for the zone in the given country.
        /// </summary>
        /// <param name="zoneName"></param>
        /// <param name="zoneId"></param>
        /// <param name="countryID"></param>
        /// <returns></returns>
        bool IsZoneNameAllow(string zoneName, int zoneId, int countryID);
        /// <summary>
        /// Getting the states of the given zone.
        /// </summary>
        /// <param name="zone_id"></param>
        /// <returns></returns>
        List<ZoneStateMaster> getZoneStatesByZonId(int zone_id);
        /// <summary>
        /// Getting all zones of the given country.
        /// </summary>
        /// <param name="CountryId"></param>
        /// <returns></returns>
        List<ZoneMaster> GetAllZoneByCountryId(int CountryId);
        /// <summary>
        /// Getting the states of the given country that are not in an existing zone.
        /// </summary>
        /// <param name="CountryId"></param>
        /// <returns></returns>
        List<StateMaster> GetStateByCountryIdNotInExistingZone(int CountryId);
    }
}
