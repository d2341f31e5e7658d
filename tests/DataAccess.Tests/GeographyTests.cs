using BusinessObject;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Countries, zones, states, districts, territories, cities, pins and plants, called as the DMS web site calls them.
    public class GeographyTests
    {
        internal static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        internal static int NewCountry()
        {
            string name = Unique("Country");
            new CountryDB().Insert(new CountryMaster { COUNTRYCODE = "C", COUNTRYNAME = name, ISACTIVE = "Y" });
            return new CountryDB().GetCountryList().Single(c => c.COUNTRYNAME == name).COUNTRY_ID;
        }

        internal static int NewState(int countryId, string name = null)
        {
            name = name ?? Unique("State");
            new StateDB().Insert(new StateMaster { STATENAME = name, COUNTRY_ID = countryId, ISACTIVE = "Y" });
            return new StateDB().GetAllStateByCountryId(countryId).Single(s => s.STATENAME == name).STATE_ID;
        }

        [Fact]
        public void CountryIsAddedListedUpdatedAndNameChecked()
        {
            int id = NewCountry();
            CountryMaster country = new CountryDB().GetByCountryId(id);
            Assert.Contains(new CountryDB().GetAllCountryByStatus("Y"), c => c.COUNTRY_ID == id);

            // An update of a detached object changes the stored row.
            country.COUNTRYNAME = Unique("Renamed");
            country.ISACTIVE = "N";
            new CountryDB().Update(country);
            Assert.Equal(country.COUNTRYNAME, new CountryDB().GetByCountryId(id).COUNTRYNAME);
            Assert.DoesNotContain(new CountryDB().GetAllCountryByStatus("Y"), c => c.COUNTRY_ID == id);

            // A name check finds a duplicate and lets the row's own name pass.
            Assert.False(new CountryDB().IsCountryNameAllow(country.COUNTRYNAME, 0));
            Assert.True(new CountryDB().IsCountryNameAllow(country.COUNTRYNAME, id));
        }

        [Fact]
        public void ZoneHoldsItsStatesAndLeavesTheRestOver()
        {
            int countryId = NewCountry();
            int a = NewState(countryId), b = NewState(countryId), c = NewState(countryId);

            new ZoneDB().Insert(new ZoneMaster
            {
                ZONENAME = "West", COUNTRY_ID = countryId, ISACTIVE = "Y",
                selectedStateIdList = new List<string> { a.ToString(), b.ToString() }
            });

            ZoneMaster zone = new ZoneDB().GetZoneList().Single(z => z.COUNTRY_ID == countryId);
            Assert.StartsWith("Country", zone.CountryName);
            Assert.Equal(new[] { a, b }, new ZoneDB().getZoneStatesByZonId(zone.ZONE_ID).Select(s => s.STATE_ID.Value).OrderBy(i => i));
            Assert.Equal(new[] { c }, new ZoneDB().GetStateByCountryIdNotInExistingZone(countryId).Select(s => s.STATE_ID));
            Assert.Equal(new[] { a, b }, new StateDB().GetAllStateByZoneId(zone.ZONE_ID).Select(s => s.STATE_ID).OrderBy(i => i));
            Assert.False(new ZoneDB().IsZoneNameAllow("West", 0, countryId));
        }
    }
}
