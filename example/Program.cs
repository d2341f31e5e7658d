using BusinessObject;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

// Adds a country, three states and a zone holding two of them, as the DMS web site does,
// then prints the zones with their country names and the states that are in no zone yet.
class Program
{
    static void Main()
    {
        string country = "Country " + DateTime.Now.Ticks;
        new CountryDB().Insert(new CountryMaster { COUNTRYCODE = "EX", COUNTRYNAME = country, ISACTIVE = "Y" });
        int countryId = new CountryDB().GetCountryList().Single(c => c.COUNTRYNAME == country).COUNTRY_ID;

        foreach (string state in new[] { "Gujarat", "Rajasthan", "Punjab" })
        {
            new StateDB().Insert(new StateMaster { STATENAME = state, COUNTRY_ID = countryId, ISACTIVE = "Y" });
        }
        List<StateMaster> states = new StateDB().GetAllStateByCountryId(countryId);

        new ZoneDB().Insert(new ZoneMaster
        {
            ZONENAME = "West",
            COUNTRY_ID = countryId,
            ISACTIVE = "Y",
            selectedStateIdList = states.Where(s => s.STATENAME != "Punjab").Select(s => s.STATE_ID.ToString()).ToList()
        });

        foreach (ZoneMaster zone in new ZoneDB().GetZoneList().Where(z => z.COUNTRY_ID == countryId))
        {
            string zoneStates = string.Join(", ", new ZoneDB().getZoneStatesByZonId(zone.ZONE_ID).Select(s => s.ZoneStateName));
            Console.WriteLine($"Zone {zone.ZONENAME} of {zone.CountryName}: {zoneStates}");
        }
        foreach (StateMaster state in new ZoneDB().GetStateByCountryIdNotInExistingZone(countryId))
        {
            Console.WriteLine($"In no zone yet: {state.STATENAME}");
        }
    }
}
