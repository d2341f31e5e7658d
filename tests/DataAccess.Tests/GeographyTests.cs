/*
 * Exercises the geography data classes against a live PostgreSQL database that other tests also
 * write to. Each test builds its own chain of rows through the helpers: NewCountry, then NewState,
 * NewDistrict and NewCity, each needing the id the one before returned. Every name gets a random
 * suffix from Unique, so a test's rows can be picked out of tables that already hold others. Each
 * helper inserts through the library and reads the new id back by listing the parent's rows and
 * matching that name, while rows the library has no insert for are written with Sql. The tests
 * then check status and parent listings, joined names, updates and name checks against those rows.
 */
using BusinessObject;
using DataTables.Mvc;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Xunit;

// The tests share one database, and some methods read the latest row of a whole table: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataAccess.Tests
{
    // Countries, zones, states, districts, territories, cities, pins and plants, called as the DMS web site calls them.
    public class GeographyTests
    {
        /// <summary>
        /// Appends a space and the first 8 hex digits of a new GUID (the "N" format has no
        /// hyphens), e.g. "City 3f9a0c1e". The tests lean on this shape: StartsWith checks on
        /// joined names look for the prefix, and the city test splits at the first space to get it
        /// back.
        /// </summary>
        internal static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Every country gets the same code "C", so the new row is found again by its unique name;
        /// Single throws if the list holds none or more than one row with that name, which fails
        /// the calling test.
        /// </summary>
        internal static int NewCountry()
        {
            string name = Unique("Country");
            new CountryDB().Insert(new CountryMaster { COUNTRYCODE = "C", COUNTRYNAME = name, ISACTIVE = "Y" });
            return new CountryDB().GetCountryList().Single(c => c.COUNTRYNAME == name).COUNTRY_ID;
        }

        /// <summary>
        /// A null name is replaced by a unique one. The id is read from the country's state list,
        /// which the state test shows holds active states only, so the state must go in with
        /// ISACTIVE "Y" to be found.
        /// </summary>
        internal static int NewState(int countryId, string name = null)
        {
            name = name ?? Unique("State");
            new StateDB().Insert(new StateMaster { STATENAME = name, COUNTRY_ID = countryId, ISACTIVE = "Y" });
            return new StateDB().GetAllStateByCountryId(countryId).Single(s => s.STATENAME == name).STATE_ID;
        }

        /// <summary>
        /// Same pattern one level down: the district is found again in its state's list, which
        /// leaves out inactive districts.
        /// </summary>
        internal static int NewDistrict(int stateId)
        {
            string name = Unique("District");
            new DistrictDB().Insert(new DistrictMaster { DISTRICTNAME = name, STATE_ID = stateId, ISACTIVE = "Y" });
            return new DistrictDB().GetAllDistrictByStateId(stateId).Single(d => d.DISTRICTNAME == name).DISTRICT_ID;
        }

        /// <summary>
        /// The city is found again in its district's list, which likewise leaves out inactive
        /// cities.
        /// </summary>
        internal static int NewCity(int districtId)
        {
            string name = Unique("City");
            new CityDB().Insert(new CityMaster { CITYNAME = name, DISTRICT_ID = districtId, ISACTIVE = "Y" });
            return new CityDB().GetAllCityByDistrictId(districtId).Single(c => c.CITYNAME == name).CITY_ID;
        }

        // Plain SQL for reference rows that the library does not write; returns the first column of the first row.
        internal static int Sql(string sql)
        {
            // Each call opens a fresh connection from the configured DraledexEntities connection
            // string and disposes it on return.
            using (var con = new Npgsql.NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            {
                con.Open();
                // ExecuteScalar gives null for a statement that yields no rows, such as an insert
                // without RETURNING, and Convert.ToInt32(null) is 0, so such calls return 0 and
                // the callers ignore it; with a RETURNING clause the new id comes back instead.
                using (var cmd = new Npgsql.NpgsqlCommand(sql, con)) return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void CountryIsAddedListedUpdatedAndNameChecked()
        {
            int id = NewCountry();
            CountryMaster country = new CountryDB().GetByCountryId(id);
            // A new country inserted with ISACTIVE "Y" must appear among the active ones.
            Assert.Contains(new CountryDB().GetAllCountryByStatus("Y"), c => c.COUNTRY_ID == id);

            // An update of a detached object changes the stored row.
            country.COUNTRYNAME = Unique("Renamed");
            // Setting ISACTIVE to "N" is what takes the row out of the "Y" list checked after the
            // update.
            country.ISACTIVE = "N";
            new CountryDB().Update(country);
            Assert.Equal(country.COUNTRYNAME, new CountryDB().GetByCountryId(id).COUNTRYNAME);
            Assert.DoesNotContain(new CountryDB().GetAllCountryByStatus("Y"), c => c.COUNTRY_ID == id);

            // A name check finds a duplicate and lets the row's own name pass.
            Assert.False(new CountryDB().IsCountryNameAllow(country.COUNTRYNAME, 0));
            // The second argument is the id of the row being edited: 0 means a new row, so any row
            // with the name makes it taken, while the row's own id leaves that row out of the
            // check.
            Assert.True(new CountryDB().IsCountryNameAllow(country.COUNTRYNAME, id));
        }

        [Fact]
        public void ZoneHoldsItsStatesAndLeavesTheRestOver()
        {
            int countryId = NewCountry();
            // Three states under a new country: a and b go into the zone, c stays outside it.
            int a = NewState(countryId), b = NewState(countryId), c = NewState(countryId);

            // The zone's states are given as id strings in selectedStateIdList.
            new ZoneDB().Insert(new ZoneMaster
            {
                ZONENAME = "West", COUNTRY_ID = countryId, ISACTIVE = "Y",
                selectedStateIdList = new List<string> { a.ToString(), b.ToString() }
            });

            // Single works because the country is new and holds only this zone.
            ZoneMaster zone = new ZoneDB().GetZoneList().Single(z => z.COUNTRY_ID == countryId);
            Assert.StartsWith("Country", zone.CountryName);
            // Ids are sorted before comparing because the order of the zone's states is not what
            // is checked; STATE_ID is nullable on the relation rows, hence Value.
            Assert.Equal(new[] { a, b }, new ZoneDB().getZoneStatesByZonId(zone.ZONE_ID).Select(s => s.STATE_ID.Value).OrderBy(i => i));
            // State c is the only state of this country not yet in any zone.
            Assert.Equal(new[] { c }, new ZoneDB().GetStateByCountryIdNotInExistingZone(countryId).Select(s => s.STATE_ID));
            Assert.Equal(new[] { a, b }, new StateDB().GetAllStateByZoneId(zone.ZONE_ID).Select(s => s.STATE_ID).OrderBy(i => i));
            Assert.False(new ZoneDB().IsZoneNameAllow("West", 0, countryId));
            // Passing the zone's own id lets its own name through within the same country.
            Assert.True(new ZoneDB().IsZoneNameAllow("West", zone.ZONE_ID, countryId));

            // An update renames the zone and swaps a state: the listed states go, the selected ones come in.
            zone = new ZoneDB().GetByZoneId(zone.ZONE_ID);
            zone.ZONENAME = "North";
            // zoneStateMasterList carries the relation rows to drop (b) and
            // selectedzoneStateMasterList the rows to add (c), so {a, b} less b plus c leaves {a,
            // c}, as the last assertion expects.
            zone.zoneStateMasterList = new ZoneDB().getZoneStatesByZonId(zone.ZONE_ID).Where(s => s.STATE_ID == b).ToList();
            zone.selectedzoneStateMasterList = new List<ZoneStateMaster> { new ZoneStateMaster { ZONE_ID = zone.ZONE_ID, STATE_ID = c } };
            new ZoneDB().Update(zone);
            // The new country still holds just this one zone, now under its new name.
            Assert.Equal("North", new ZoneDB().GetAllZoneByCountryId(countryId).Single().ZONENAME);
            Assert.Equal(new[] { a, c }, new ZoneDB().getZoneStatesByZonId(zone.ZONE_ID).Select(s => s.STATE_ID.Value).OrderBy(i => i));
        }

        [Fact]
        public void StateIsAddedListedUpdatedAndNameChecked()
        {
            int countryId = NewCountry();
            int id = NewState(countryId);
            StateMaster state = new StateDB().GetByStateId(id);
            Assert.Equal(countryId, state.COUNTRY_ID);
            Assert.Contains(new StateDB().GetAllState(), s => s.STATE_ID == id);
            // GetStateList fills CountryName from the state's country; the Unique prefix shows it
            // came from the country row.
            Assert.StartsWith("Country", new StateDB().GetStateList().Single(s => s.STATE_ID == id).CountryName);

            state.STATENAME = Unique("Renamed");
            state.ISACTIVE = "N";
            new StateDB().Update(state);
            Assert.Equal(state.STATENAME, new StateDB().GetByStateId(id).STATENAME);
            // The country's only state is now inactive, so the by-country list, which keeps active
            // states only, comes back empty.
            Assert.Empty(new StateDB().GetAllStateByCountryId(countryId));
            Assert.False(new StateDB().IsStateNameAllow(state.STATENAME, 0));
            Assert.True(new StateDB().IsStateNameAllow(state.STATENAME, id));
        }

        [Fact]
        public void DistrictIsAddedListedUpdatedAndNameChecked()
        {
            int countryId = NewCountry(), stateId = NewState(countryId);
            int id = NewDistrict(stateId);
            DistrictMaster district = new DistrictDB().GetByDistrictId(id);
            Assert.Contains(new DistrictDB().GetAllDistrict(), d => d.DISTRICT_ID == id);
            DistrictMaster listed = new DistrictDB().GetDistrictList().Single(d => d.DISTRICT_ID == id);
            Assert.StartsWith("State", listed.StateName);
            Assert.StartsWith("Country", listed.CountryName);
            // Districts are found by country through their state; the new country has this one
            // district.
            Assert.Equal(new[] { id }, new DistrictDB().GetAllDistrictByCountryId(countryId).Select(d => d.DISTRICT_ID));

            district.DISTRICTNAME = Unique("Renamed");
            district.ISACTIVE = "N";
            new DistrictDB().Update(district);
            Assert.Equal(district.DISTRICTNAME, new DistrictDB().GetByDistrictId(id).DISTRICTNAME);
            // The state's only district is now inactive, so the by-state list is empty.
            Assert.Empty(new DistrictDB().GetAllDistrictByStateId(stateId));
            Assert.False(new DistrictDB().IsDistrictNameAllow(district.DISTRICTNAME, 0));
            Assert.True(new DistrictDB().IsDistrictNameAllow(district.DISTRICTNAME, id));
        }

        [Fact]
        public void TerritoryHoldsItsDistrictsAndIsFoundByArea()
        {
            int countryId = NewCountry(), stateId = NewState(countryId);
            int a = NewDistrict(stateId), b = NewDistrict(stateId), c = NewDistrict(stateId);
            string name = Unique("Territory");
            // Districts a and b go into the territory as id strings; c stays outside it.
            new TerritoryDB().Insert(new TerritoryMaster { TERRITORYNAME = name, COUNTRY_ID = countryId, ISACTIVE = "Y", selectedDistrictIdList = new List<string> { a.ToString(), b.ToString() } });

            // Single works because the new country holds just this territory.
            TerritoryMaster territory = new TerritoryDB().GetAllTerritoryByCountryId(countryId).Single();
            int id = territory.TERRITORY_ID;
            Assert.Equal(name, new TerritoryDB().GetByTerritoryId(id).TERRITORYNAME);
            Assert.Contains(new TerritoryDB().GetAllTerritory(), t => t.TERRITORY_ID == id);
            TerritoryMaster listed = new TerritoryDB().GetTerritoryList().Single(t => t.TERRITORY_ID == id);
            // The listed territory reports the state that its districts belong to.
            Assert.Equal(stateId, listed.SelectedStateId);
            Assert.StartsWith("Country", listed.CountryName);
            Assert.Equal(new[] { id }, new TerritoryDB().GetAllTerritoryByStateId(stateId).Select(t => t.TERRITORY_ID));
            // District c is the only one of this country outside every territory.
            Assert.Equal(new[] { c }, new TerritoryDB().GetDistrictByCountryIdNotInExistingTerritory(countryId).Select(d => d.DISTRICT_ID));
            Assert.Equal(new[] { a, b }, new DistrictDB().GetAllDistrictByTerritoryId(id).Select(d => d.DISTRICT_ID).OrderBy(i => i));
            Assert.False(new TerritoryDB().IsTerritoryNameAllow(name, 0));
            Assert.True(new TerritoryDB().IsTerritoryNameAllow(name, id));

            // An update swaps the territory's districts: the old relation rows go, the selected ones come.
            territory.TerritoryDistrictList = new TerritoryDB().GetTerritoryDistrictByTerritoryId(id);
            // Each relation row comes back with its district's name in TerritoryDistrictName.
            Assert.All(territory.TerritoryDistrictList, td => Assert.StartsWith("District", td.TerritoryDistrictName));
            // TerritoryDistrictList holds the current rows, a and b, to be removed, and
            // SelectedTerritoryDistrictMasterList the row to add, c; after the update only c is
            // held and a and b are free again.
            territory.SelectedTerritoryDistrictMasterList = new List<TerritoryDistrictMaster> { new TerritoryDistrictMaster { TERRITORY_ID = id, DISTRICT_ID = c } };
            new TerritoryDB().Update(territory);
            Assert.Equal(new[] { c }, new TerritoryDB().GetTerritoryDistrictByTerritoryId(id).Select(td => td.DISTRICT_ID.Value));
            Assert.Equal(new[] { a, b }, new TerritoryDB().GetDistrictByCountryIdNotInExistingTerritory(countryId).Select(d => d.DISTRICT_ID).OrderBy(i => i));
        }

        [Fact]
        public void CityIsAddedListedUpdatedAndNameChecked()
        {
            int countryId = NewCountry(), stateId = NewState(countryId), districtId = NewDistrict(stateId);
            int id = NewCity(districtId);
            CityMaster city = new CityDB().GetByCityId(id);
            Assert.Contains(new CityDB().GetAllCity(), c => c.CITY_ID == id);
            Assert.Contains(new CityDB().GetAllCityByStatus("Y"), c => c.CITY_ID == id);
            CityMaster listed = new CityDB().GetCityList().Single(c => c.CITY_ID == id);
            // Each joined name keeps the Unique shape, so the text before the first space tells
            // which table it came from, e.g. "District 1a2b3c4d" gives "District".
            Assert.Equal(new[] { "District", "State", "Country" }, new[] { listed.DistrictName, listed.StateName, listed.CountryName }.Select(n => n.Split(' ')[0]));

            city.CITYNAME = Unique("Renamed");
            city.ISACTIVE = "N";
            new CityDB().Update(city);
            Assert.Equal(city.CITYNAME, new CityDB().GetByCityId(id).CITYNAME);
            // The renamed city is inactive now, so it leaves the "Y" list.
            Assert.DoesNotContain(new CityDB().GetAllCityByStatus("Y"), c => c.CITY_ID == id);
            // The district's only city is inactive, so the by-district list is empty.
            Assert.Empty(new CityDB().GetAllCityByDistrictId(districtId));
            Assert.False(new CityDB().IsCityNameAllow(city.CITYNAME, 0));
            Assert.True(new CityDB().IsCityNameAllow(city.CITYNAME, id));
        }

        /// <summary>
        /// One state, district and city under a new country; the zone takes the state and the
        /// territory the district, so each lookup below should find exactly that one city.
        /// </summary>
        [Fact]
        public void CitiesAreFoundByAreaUserAndDealer()
        {
            int countryId = NewCountry(), stateId = NewState(countryId), districtId = NewDistrict(stateId);
            int id = NewCity(districtId);
            new ZoneDB().Insert(new ZoneMaster { ZONENAME = Unique("Zone"), COUNTRY_ID = countryId, ISACTIVE = "Y", selectedStateIdList = new List<string> { stateId.ToString() } });
            int zoneId = new ZoneDB().GetZoneList().Single(z => z.COUNTRY_ID == countryId).ZONE_ID;
            new TerritoryDB().Insert(new TerritoryMaster { TERRITORYNAME = Unique("Territory"), COUNTRY_ID = countryId, ISACTIVE = "Y", selectedDistrictIdList = new List<string> { districtId.ToString() } });
            int territoryId = new TerritoryDB().GetAllTerritoryByCountryId(countryId).Single().TERRITORY_ID;

            Assert.Equal(new[] { id }, new CityDB().GetAllCityByCountryId(countryId).Select(c => c.CITY_ID));
            Assert.Equal(new[] { id }, new CityDB().GetAllCityByStateId(stateId).Select(c => c.CITY_ID));
            Assert.Equal(new[] { id }, new CityDB().GetAllCityByZoneId(zoneId).Select(c => c.CITY_ID));
            Assert.Equal(new[] { id }, new CityDB().GetAllCityByTerritoryId(territoryId).Select(c => c.CITY_ID));
            // A zone reaches districts through its states, here the single district of its single
            // state.
            Assert.Equal(new[] { districtId }, new DistrictDB().GetAllDistrictByZoneId(zoneId).Select(d => d.DISTRICT_ID));

            // A user's areas and a dealer's default address (rows that the library does not write).
            int userId = Sql("select coalesce(max(user_id), 0) + 1000 from dbo.adm_user_area");
            // The user id is the table's highest user_id plus 1000 (1000 on an empty table,
            // through coalesce), which no row holds yet, so these rows are this test's alone. One
            // active area for the city and one inactive for a second new city: only the active one
            // must come back.
            Sql($"insert into dbo.adm_user_area (city_id, user_id, isactive) values ({id}, {userId}, 'Y'), ({NewCity(districtId)}, {userId}, 'N')");
            Assert.Equal(new[] { id }, new CityDB().GetAllCityByUserId(userId).Select(c => c.CITY_ID));
            int dealerId = Sql("select coalesce(max(dealer_id), 0) + 1000 from dbo.adm_dealer_address");
            // The dealer id comes from the same device. Of the dealer's two addresses, the city of
            // the one with is_default 'Y' is the one expected back.
            Sql($"insert into dbo.adm_dealer_address (dealer_id, pin_id, city_id, is_default) values ({dealerId}, 0, {NewCity(districtId)}, 'N'), ({dealerId}, 0, {id}, 'Y')");
            Assert.Equal(id, new CityDB().GetCityByDealerId(dealerId).CITY_ID);
            // A dealer id with no address gives null rather than throwing.
            Assert.Null(new CityDB().GetCityByDealerId(-1));

            // RETURNING hands back the new class id through ExecuteScalar.
            int classId = Sql("insert into dbo.mst_cityclass (classname, isactive) values ('A', 'Y') returning cityclass_id");
            Assert.Contains(new CityDB().GetAllCityClassByStatus("Y"), c => c.CITYCLASS_ID == classId);
        }

        [Fact]
        public void ProspectCodeIsFound()
        {
            string code = Unique("P");
            // A fresh unique code is not yet known.
            Assert.False(new CityDB().IsProspectCodeExist(code));
            // The prospect is added with empty address and product category lists; only its code
            // matters here.
            new ProspectDB().AddProspect(new ProspectMaster { PROSPECTCODE = code, PROSPECTNAME = "Prospect", ISACTIVE = "Y" }, new List<ProspectAddressMaster>(), new List<ProspectProductCategoryMaster>());
            Assert.True(new CityDB().IsProspectCodeExist(code));
        }

        [Fact]
        public void PinIsAddedListedUpdatedAndCodeChecked()
        {
            int cityId = NewCity(NewDistrict(NewState(NewCountry())));
            // The pin code is "4 " plus eight hex digits, so the duplicate check meets no other
            // pin with it.
            string code = Unique("4");
            new PinDB().Insert(new PinMaster { PINCODE = code, CITY_ID = cityId, LOCALITYNAME = "Market", ISACTIVE = "Y" });
            // Single works because the city is new and holds this pin only.
            int id = new PinDB().GetAllPinCodeByCityId(cityId).Single().PIN_ID;
            PinMaster pin = new PinDB().GetByPinId(id);
            Assert.Equal(code, pin.PINCODE);
            Assert.Contains(new PinDB().GetAllPin(), p => p.PIN_ID == id);
            Assert.StartsWith("City", new PinDB().GetPinList().Single(p => p.PIN_ID == id).CityName);

            pin.ISACTIVE = "N";
            new PinDB().Update(pin);
            // The inactive pin drops out of its city's list.
            Assert.Empty(new PinDB().GetAllPinCodeByCityId(cityId));
            Assert.False(new PinDB().IsPinCodeAllow(code, 0));
            Assert.True(new PinDB().IsPinCodeAllow(code, id));
        }

        [Fact]
        public void PinPageIsSearchedSortedAndPaged()
        {
            int cityId = NewCity(NewDistrict(NewState(NewCountry())));
            // A space-free tag such as "L1a2b3c4d" serves as both code prefix and locality, so the
            // search matches these three pins only.
            string tag = Unique("L").Replace(" ", "");
            foreach (string code in new[] { "B", "C", "A" })
                new PinDB().Insert(new PinMaster { PINCODE = tag + code, CITY_ID = cityId, LOCALITYNAME = tag, ISACTIVE = "Y" });
            int filtered = 0, total = 0;
            // Start 1 and Length 2 skip one row and take two; the search value has spaces at both
            // ends, and the three matches show they do not spoil the match.
            var request = new DataTablesRequest { Start = 1, Length = 2, Search = new Search { Value = " " + tag + " " } };
            request.Columns.Add(new Column { Data = "PINCODE", IsOrdered = true, SortDirection = Column.OrderDirection.Descendant });

            List<PinMaster> page = new PinDB().GetAllPin_QuerableList(request, ref filtered, ref total);
            // Sorted descending by code, the pins run C, B, A; skipping one and taking two leaves
            // B, A.
            Assert.Equal(new[] { tag + "B", tag + "A" }, page.Select(p => p.PINCODE));
            // filtered counts the matches before paging (3); total counts every pin in the shared
            // table, hence at least 3.
            Assert.Equal(3, filtered);
            Assert.True(total >= 3);

            // A sorted column that is no pin field (the grid's action column) is passed over.
            request.Columns.Add(new Column { Data = "", IsOrdered = true });
            // The result is the same page as before the extra column was added.
            Assert.Equal(new[] { tag + "B", tag + "A" }, new PinDB().GetAllPin_QuerableList(request, ref filtered, ref total).Select(p => p.PINCODE));
        }

        [Fact]
        public void PlantsAreListedByStatusAndFoundById()
        {
            string code = Unique("Plant");
            // The plant is inserted directly with isactive 'N' and org_id 1, and its plant_id
            // comes back through RETURNING.
            int id = Sql($"insert into dbo.cm_plant (org_id, plantcode, plantdesc, isactive, createddate) values (1, '{code}', 'Works', 'N', now()) returning plant_id");
            Assert.Equal(code, new PlantDB().GetPlantById(id).PLANTCODE);
            Assert.Contains(new PlantDB().GetAllPlantByStatus("N"), p => p.PLANT_ID == id);
            // An empty status lists plants of any status, the inactive one included.
            Assert.Contains(new PlantDB().GetAllPlantByStatus(""), p => p.PLANT_ID == id);
            Assert.DoesNotContain(new PlantDB().GetAllPlantByStatus("Y"), p => p.PLANT_ID == id);
        }
    }
}
