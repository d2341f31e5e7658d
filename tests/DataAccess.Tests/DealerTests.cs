/*
 * Exercises the dealer, prospect and party group data classes the way the web pages call them.
 * Each test builds its own plant, geography, users and dealers, so the lists it checks hold only
 * the rows it made. Dealers are never inserted directly: Sync posts an SAP customer through
 * insertSAPDealer, which creates or updates the dealer, and then reads it back by code. Reference
 * rows that the library does not write go in through Sql. Most other helpers insert through the
 * library and find the new id again by a unique name or code. The dashboard tests reuse NewPlant,
 * NewCity, NewUser, Sync and Sql.
 */
using BusinessObject;
using DataAccess.Entities;
using DataTables.Mvc;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Dealers (with the SAP sync and targets), prospects and party groups, called as the DMS web site calls them.
    public class DealerTests
    {
        /// <summary>
        /// All unique names come from GeographyTests, so tests sharing one database never pick up
        /// each other's rows by name.
        /// </summary>
        static string Unique(string prefix) => GeographyTests.Unique(prefix);

        // Plain SQL for reference rows that the library does not write: plants, prospect and dealer
        // categories, a user's areas (their procedure belongs to UserAreaDB); returns the first column.
        internal static int Sql(string sql, params object[] args)
        {
            // Opens its own connection for each call, using the DraledexEntities connection
            // string.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // Arguments bind by position to @p0, @p1 and so on, so the SQL text must number
                // its placeholders in the order the values are passed.
                for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("p" + i, args[i]);
                // Returns the first column of the first row. An insert must end with a returning
                // clause to give back its id, and a count(*) comes back as a bigint that is
                // narrowed here. A query that returns no row gives null, which Convert.ToInt32
                // turns into 0.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        internal static int NewPlant(out string code)
        {
            // The first 8 hex digits of a new Guid serve as both the plant code and its
            // description; Sync later names the plant by this code.
            code = Guid.NewGuid().ToString("N").Substring(0, 8);
            return Sql("insert into dbo.cm_plant (org_id, plantcode, plantdesc, isactive, createddate) values (1, @p0, @p0, 'Y', now()) returning plant_id", code);
        }

        /// <summary>
        /// The ids of one new chain from country to pin, plus the city name and pin code that Sync
        /// sends to SAP to place the dealer's address.
        /// </summary>
        internal class Place { public int Country, State, District, City, Pin; public string CityName, PinCode; }

        // A city with one pin, in a new district (of a new state and country unless one is given).
        internal static Place NewCity(Place inDistrict = null)
        {
            var p = new Place();
            // Without a district to join, a whole new chain of country, state and district is
            // made. Otherwise the new city shares the given district, state and country, so two
            // places can differ only by city.
            if (inDistrict == null)
            {
                p.Country = GeographyTests.NewCountry();
                p.State = GeographyTests.NewState(p.Country);
                string district = Unique("District");
                new DistrictDB().Insert(new DistrictMaster { DISTRICTNAME = district, STATE_ID = p.State, ISACTIVE = "Y" });
                // Insert gives back no id, so the new district is found by its unique name within
                // the new state.
                p.District = new DistrictDB().GetAllDistrictByStateId(p.State).Single(d => d.DISTRICTNAME == district).DISTRICT_ID;
            }
            else { p.Country = inDistrict.Country; p.State = inDistrict.State; p.District = inDistrict.District; }
            p.CityName = Unique("City");
            new CityDB().Insert(new CityMaster { CITYNAME = p.CityName, DISTRICT_ID = p.District, ISACTIVE = "Y" });
            p.City = new CityDB().GetAllCityByDistrictId(p.District).Single(c => c.CITYNAME == p.CityName).CITY_ID;
            // A pin code of 6 hex digits. The new city has only this one pin, so Single finds it.
            p.PinCode = Guid.NewGuid().ToString("N").Substring(0, 6);
            new PinDB().Insert(new PinMaster { PINCODE = p.PinCode, CITY_ID = p.City, ISACTIVE = "Y" });
            p.Pin = new PinDB().GetAllPinCodeByCityId(p.City).Single().PIN_ID;
            return p;
        }

        // A user who is an employee of the plant, with the given cities as areas.
        internal static int NewUser(int plantId, params int[] areaCities)
        {
            // One 10-digit code serves as the employee code and name, the first part of the email
            // and the user code, so each record can be found after its insert.
            string code = Guid.NewGuid().ToString("N").Substring(0, 10);
            new EmployeeDB().AddEmployee(new EmployeeMaster { EMPCODE = code, EMPNAME = code, PLANT_ID = plantId, EMAIL = code + "@emp.in", ISACTIVE = "Y" }, new List<Employee_Address>());
            int empId = new EmployeeDB().GetByEmailId(code + "@emp.in").EMP_ID;
            new UserDB().AddUser(new BusinessObject.UserMaster { USERCODE = code, EMP_ID = empId, ISACTIVE = "Y" }, new List<BusinessObject.MenuPermissionMapMaster>());
            int userId = new UserDB().GetByUserCode(code).USER_ID;
            // Areas are plain user_area rows, one per city; with no cities the user has no areas
            // at all.
            foreach (int city in areaCities)
                Sql("insert into dbo.adm_user_area (user_id, city_id, isactive) values (@p0, @p1, 'Y') returning user_area_id", userId, city);
            return userId;
        }

        // A segment with one product category; returns the category's id.
        internal static int NewCategory(out string segmentCode)
        {
            // The segment code is the unique name from its ninth character on, and the category
            // takes the same code. A sync that passes this code as the discount's segment gives
            // the dealer that category.
            string segment = Unique("Segment");
            segmentCode = segment.Substring(8);
            new SegmentDB().AddSegment(new SegmentMaster { SEGMENTCODE = segmentCode, SEGMENTNAME = segment, ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
            int segmentId = new SegmentDB().GetAllSegmentList().Single(s => s.SEGMENTNAME == segment).SEGMENT_ID;
            new ProductCategoryDB().AddProductCategory(new ProductCategoryMaster { SEGMENT_ID = segmentId, CATEGORYCODE = segmentCode, CATEGORYNAME = Unique("Category"), ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
            // A new segment holds only this one category, so Single returns its id.
            return new ProductCategoryDB().GetProductCategoryBySegmentId(segmentId).Single().PRODUCTCATEGORY_ID;
        }

        // Syncs an SAP customer as the SAP interface does; returns the dealer it made or changed.
        internal static DealerMaster Sync(string plantCode, Place place, string code = null, string name = null, string deletionFlag = "",
            string segmentCode = "", string transport = "TR1", string mainDealerCode = "")
        {
            // Without a code, a random nine-digit number is used. SAP's customer code is that
            // number with a 0000 prefix, while the dealer's code is the number alone, which is how
            // the dealer is read back below.
            code = code ?? new Random().Next(100000000, 999999999).ToString();
            // These fields are the ones the tests check: city name and pin code choose the
            // address, Plant the plant, CustomerCreditLimit the credit limit, DeletionFlag X an
            // inactive dealer, TransportCode the transporter and MainDealerCode the relation
            // party.
            var sap = new SAPDealerMaster
            {
                SalesOrganization = "1000", DistributionChannel = "10", CustomerCode = "0000" + code, CustomerLinkage = "", GSTNumber = "27AAA",
                VendorCode = "", VendorLinkage = "", CustomerCreditLimit = 50000m, MobileNumber = "98200", Email = code + "@dealer.in",
                CompanyName = name ?? Unique("Dealer"), CompanyAddress = "1 Main Road", CompanyCity = place.CityName, PinCode = place.PinCode,
                CompanyState = "", CompanyCountry = "IN", CustomerGroupCode = "", CustomerGroupName = "", SearchTerm1 = "", ECCNumber = "",
                ExciseRegistrationNumber = "", ExciseRegistrationRange = "", ExciseDivision = "", ExciseCommissionerate = 0m, CSTNumber = "",
                LSTNumber = "", PANNumber = "AAAPA", ServiceTaxRegistrationNumber = "", PaymentTerms = "30D", PaymentTermsText = "30 days",
                ReconAccount = 0, CMCode = "", TransportCode = transport, TransportName = "Carrier " + transport, FreightTerm1 = "",
                FreightTerm2 = "", FreightAmount = 0m, TransportZone = "Z1", TransportZoneName = "", DeletionFlag = deletionFlag,
                PriceGroup = 1m, PriceGroupDescription = "", UnloadingPostring = "", CustomerCreatedBy = "SAP", CustomerCreationDate = DateTime.Today,
                LastCustomerChangesBy = "SAP", LastCustomerChangesDate = DateTime.Today, CashMgmtAccount = 0, Target = "",
                BillingAddress = "1 Main Road", Plant = plantCode, MainDealerCode = mainDealerCode
            };
            // One discount row for price group 1 at 12.5 percent; its segment code ties it to that
            // segment's product category.
            Assert.Equal("Successfully saved", new DealerDB().insertSAPDealer(sap, DateTime.Now,
                new List<SAPDealerDiscountMaster> { new SAPDealerDiscountMaster { PriceGroup = 1m, Description = "Std", Discount = 12.5m, Segment = segmentCode } }));
            // Single requires that a second sync of the same code finds one dealer, not two.
            return new DealerDB().GetAllDealerList().Single(d => d.DEALERCODE == code);
        }

        /// <summary>
        /// Sorted ids, so lists compare equal whatever order a query returns them in.
        /// </summary>
        static int[] Ids(IEnumerable<DealerMaster> dealers) => dealers.Select(d => d.DEALER_ID).OrderBy(i => i).ToArray();

        [Fact]
        public void SapSyncMakesAndUpdatesTheDealerWithAddressAndCategoryDiscount()
        {
            int plantId = NewPlant(out string plant);
            Place place = NewCity();
            int categoryId = NewCategory(out string segmentCode);
            DealerMaster dealer = Sync(plant, place, segmentCode: segmentCode);

            // The plant comes from the plant code and the credit limit from CustomerCreditLimit,
            // and a customer without a deletion flag is active.
            DealerMaster read = new DealerDB().GetByDealerId(dealer.DEALER_ID);
            Assert.Equal(plantId, read.PLANT_ID);
            Assert.Equal("Y", read.ISACTIVE);
            Assert.Equal(50000m, read.TOTALCREDITLIMIT);
            // The sync makes one default address with the city and pin matching the names sent.
            DealerAddressMaster address = new DealerDB().GetDealerAddressByDealerId(dealer.DEALER_ID).Single();
            Assert.Equal((place.City, place.Pin, "Y"), (address.CITY_ID, address.PIN_ID, address.IS_DEFAULT));
            Assert.Equal(address.DEALER_ADDRESS_ID, new DealerDB().GetDealerDafultAddressByDealerId(dealer.DEALER_ID).DEALER_ADDRESS_ID);
            Assert.Contains(new DealerDB().GetAllDealerAddressList(), a => a.DEALER_ADDRESS_ID == address.DEALER_ADDRESS_ID);
            // The dealer's category row takes the 12.5 percent given for the segment of the new
            // category.
            DealerProductCategoryMaster category = new DealerDB().GetAllDealerProductByDealerId(dealer.DEALER_ID).Single();
            Assert.Equal((categoryId, 12.5m), (category.PRODUCTCATEGORY_ID.Value, category.DISCOUNTPERCENTAGE.Value));
            Assert.StartsWith("Category", category.CategoryName);
            Assert.Contains(new DealerDB().GetAllDealerProductCategoryList(), c => c.DEALER_PRODUCTCATEGORY_ID == category.DEALER_PRODUCTCATEGORY_ID);
            // This dealer was synced last, so it is the newest one.
            Assert.Equal(dealer.DEALER_ID, new DealerDB().GetLastDealerDetail().DEALER_ID);

            // A second sync of the same customer, flagged deleted, changes that dealer and stages both syncs.
            DealerMaster again = Sync(plant, place, dealer.DEALERCODE, "Renamed " + dealer.DEALERCODE, "X", segmentCode, "TR2");
            // The same code yields the same dealer id; deletion flag X makes it inactive, and the
            // address is not added again.
            Assert.Equal((dealer.DEALER_ID, "N"), (again.DEALER_ID, again.ISACTIVE));
            Assert.Single(new DealerDB().GetDealerAddressByDealerId(dealer.DEALER_ID));
            // Each sync leaves its own staging row marked as synced, with its own discount row, so
            // there are 2 of each.
            Assert.Equal(2, Sql("select count(*) from dbo.sap_dealer_stg where customercode = @p0 and issync = 'Y'", "0000" + dealer.DEALERCODE));
            Assert.Equal(2, Sql("select count(*) from dbo.sap_dealerdiscount_stg d join dbo.sap_dealer_stg s on s.id = d.sapdealerstgid where s.customercode = @p0", "0000" + dealer.DEALERCODE));

            // The transporters of the plant are those its synced customers name; a relation party is found from its main dealer.
            Assert.Equal(new[] { "TR1", "TR2" }, new DealerDB().GetAllTransporters(plantId).Select(t => t.DEALERCODE).OrderBy(c => c));
            // A customer that names the dealer as its main dealer becomes that dealer's relation
            // party.
            DealerMaster party = Sync(plant, place, mainDealerCode: dealer.DEALERCODE);
            Assert.Equal(party.DEALER_ID, new DealerDB().GetReleationPartyByDealerId(dealer.DEALER_ID).DEALER_ID);
        }

        [Fact]
        public void DealerListsFollowTheUsersPlantStatusAndAreas()
        {
            int plantId = NewPlant(out string plant), otherPlant = NewPlant(out string other);
            // There shares here's district but is a different city; only here is among the user's
            // areas.
            Place here = NewCity(), there = NewCity(here);
            // An active dealer in the user's area, an inactive dealer outside it, and a dealer of
            // another plant inside the user's area.
            DealerMaster active = Sync(plant, here), inactive = Sync(plant, there, deletionFlag: "X"), foreign = Sync(other, here);
            int user = NewUser(plantId, here.City);

            // GetAllDealer and the dataset list the plant's dealers whatever their status or the
            // user's areas.
            Assert.Equal(Ids(new[] { active, inactive }), Ids(new DealerDB().GetAllDealer(user)));
            DataTable table = new DealerDB().GetDealerDataset(user).Tables[0];
            Assert.Equal(Ids(new[] { active, inactive }), table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["dealer_id"])).OrderBy(i => i));
            // The by-status list keeps only active dealers.
            Assert.Equal(Ids(new[] { active }), Ids(new DealerDB().GetAllDealerByStatus(user)));
            // With Y, only the active dealer in the area comes back. With an empty string, the
            // other plant's dealer in the same city joins it.
            Assert.Equal(Ids(new[] { active }), Ids(new DealerDB().GetDealerOfUserAreasByUserID(user, "Y")));
            Assert.Equal(Ids(new[] { active, foreign }), Ids(new DealerDB().GetAllDealerOfUserAreasByUserID(user, "")));
            // A user of a plant without dealers gets an empty list.
            Assert.Empty(new DealerDB().GetAllDealer(NewUser(NewPlant(out _))));
        }

        [Fact]
        public void DealersAreFoundByGeographyAndDealerGroup()
        {
            NewPlant(out string plant);
            Place place = NewCity(), elsewhere = NewCity();
            DealerMaster dealer = Sync(plant, place), inactive = Sync(plant, place, deletionFlag: "X"), away = Sync(plant, elsewhere);
            // The zone covers the place's state and the territory covers its district. The country
            // is new, so the zone is found by country.
            new ZoneDB().Insert(new ZoneMaster { ZONENAME = Unique("Zone"), COUNTRY_ID = place.Country, ISACTIVE = "Y", selectedStateIdList = new List<string> { place.State.ToString() } });
            int zone = new ZoneDB().GetZoneList().Single(z => z.COUNTRY_ID == place.Country).ZONE_ID;
            string territoryName = Unique("Territory");
            new TerritoryDB().Insert(new TerritoryMaster { TERRITORYNAME = territoryName, COUNTRY_ID = place.Country, ISACTIVE = "Y", selectedDistrictIdList = new List<string> { place.District.ToString() } });
            int territory = new TerritoryDB().GetAllTerritory().Single(t => t.TERRITORYNAME == territoryName).TERRITORY_ID;
            string group = Unique("Group");
            // The group holds both the active and the inactive dealer.
            new PartyGroupDB().Insert(new PartyGroupHdrMaster { PARTYGRPCODE = group, PARTYGRPNAME = group, ISACTIVE = "Y", PartyGrpDTL_IDs = new List<string> { dealer.DEALER_ID.ToString(), inactive.DEALER_ID.ToString() } });
            int groupId = new PartyGroupDB().GetPartyGroupList().Single(g => g.PARTYGRPNAME == group).PARTYGRPHDR_ID;

            // Every lookup returns only the active dealer of the place: the inactive dealer shares
            // all its areas and its group, and away is in another country.
            int[] expected = { dealer.DEALER_ID };
            Assert.Equal(expected, Ids(new DealerDB().GetDealerByZoneId(zone)));
            Assert.Equal(expected, Ids(new DealerDB().GetDealerByTerritoryId(territory)));
            Assert.Equal(expected, Ids(new DealerDB().GetDealerByStateId(place.State)));
            Assert.Equal(expected, Ids(new DealerDB().GetDealerByDistrictId(place.District)));
            Assert.Equal(expected, Ids(new DealerDB().GetDealerByCityId(place.City)));
            Assert.Equal(expected, Ids(new DealerDB().GetDealerByDealerGrpId(groupId)));
            Assert.Equal(expected, Ids(new DealerDB().GetFilteredDealersByGeography(place.Country, zone, territory, place.State, place.District, place.City, null, groupId)));
            // With only a country given, every active dealer of that country is found. A dealer
            // filter naming a dealer outside the country gives none.
            Assert.Equal(Ids(new[] { away }), Ids(new DealerDB().GetFilteredDealersByGeography(elsewhere.Country, null, null, null, null, null, null, null)));
            Assert.Empty(new DealerDB().GetFilteredDealersByGeography(place.Country, null, null, null, null, null, away.DEALER_ID, null));
        }

        [Fact]
        public void DealerTargetsAreSavedByMonthAndSplitByCategory()
        {
            NewPlant(out string plant);
            DealerMaster dealer = Sync(plant, NewCity());
            var months = new[] { "April", "May" }.Select(m => new DealerTargetMaster { DEALERID = dealer.DEALER_ID, YEAR = 2026, MONTH = m, MONTHLYTARGET = 1000m, SAP_MONTHLYTARGET = 0m, CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" }).ToList();
            // Targets are saved by month name within a year.
            new DealerDB().AddDealerTarget(months);
            // Saving May again (without its id) updates it.
            new DealerDB().AddDealerTarget(new List<DealerTargetMaster> { new DealerTargetMaster { DEALERID = dealer.DEALER_ID, YEAR = 2026, MONTH = "May", MONTHLYTARGET = 1500m, SAP_MONTHLYTARGET = 0m, CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" } });
            List<DealerTargetMaster> targets = new DealerDB().GetDealerTargetByDealerIdAndYear(dealer.DEALER_ID, 2026);
            Assert.Equal(new[] { ("April", 1000m), ("May", 1500m) }, targets.Select(t => (t.MONTH, t.MONTHLYTARGET.Value)));
            // A year without saved targets gives no rows.
            Assert.Empty(new DealerDB().GetDealerTargetByDealerIdAndYear(dealer.DEALER_ID, 2025));
            // Index 1 is May, by the order the assertion above checks.
            int may = targets[1].DEALERTARTGETID;
            Assert.Equal("May", new DealerDB().GetByDealerTargetId(may).MONTH);
            Assert.Equal(dealer.DEALER_ID, new DealerDB().GetDealerByDealerTargetId(may).DEALER_ID);

            // Two new categories to split May's target over.
            int a = NewCategory(out _), b = NewCategory(out _);
            new DealerDB().AddCategoryDealertarget(new List<CategoryDealerTargetMaster> {
                new CategoryDealerTargetMaster { DEALERTARTGETID = may, PRODUCTCATEGORY_ID = a, MONTHLYTARGET = 600m },
                new CategoryDealerTargetMaster { DEALERTARTGETID = may, PRODUCTCATEGORY_ID = b, MONTHLYTARGET = 900m } });
            // Saving category b again for the same target replaces 900 with 700 instead of adding
            // a row; the amount is read back through CulmulativeDiscount.
            new DealerDB().AddCategoryDealertarget(new List<CategoryDealerTargetMaster> { new CategoryDealerTargetMaster { DEALERTARTGETID = may, PRODUCTCATEGORY_ID = b, MONTHLYTARGET = 700m } });
            Assert.Equal(new[] { (a, 600m), (b, 700m) }, new DealerDB().CategoryWiseDealerTargetList(may).OrderBy(c => c.PRODUCTCATEGORY_ID).Select(c => (c.PRODUCTCATEGORY_ID.Value, c.CulmulativeDiscount.Value)));
            // Deleting removes every category row of the target and returns true.
            Assert.True(new DealerDB().DeleteCategoryTarget(may));
            Assert.Empty(new DealerDB().CategoryWiseDealerTargetList(may));
        }

        [Fact]
        public void DealerIsEditedAndLookedUpByNameEmailAndCategory()
        {
            int plantId = NewPlant(out string plant);
            DealerMaster dealer = Sync(plant, NewCity()), other = Sync(plant, NewCity());
            dealer.DEALERNAME = Unique("Edited");
            // UpdateDealer writes the edited name, and the dealer is found again by the email that
            // Sync built from its code.
            new DealerDB().UpdateDealer(dealer);
            Assert.Equal(dealer.DEALERNAME, new DealerDB().GetByDealerId(dealer.DEALER_ID).DEALERNAME);
            Assert.Equal(dealer.DEALER_ID, new DealerDB().GetByDealerEmailId(dealer.DEALEREMAIL_ID).DEALER_ID);

            // A duplicate name is refused; the dealer's own name passes.
            Assert.False(new DealerDB().IsDealerNameAllow(dealer.DEALERNAME, other.DEALER_ID));
            Assert.True(new DealerDB().IsDealerNameAllow(dealer.DEALERNAME, dealer.DEALER_ID));

            // The dealer's login user is read with the dealer.
            string code = Guid.NewGuid().ToString("N").Substring(0, 10);
            new UserDB().AddUser(new BusinessObject.UserMaster { USERCODE = code, DEALER_ID = dealer.DEALER_ID, ISACTIVE = "Y" }, new List<BusinessObject.MenuPermissionMapMaster>());
            Assert.Equal(new UserDB().GetByUserCode(code).USER_ID, new DealerDB().GetByDealerId(dealer.DEALER_ID).User_ID);

            // Dealer categories go in through Sql, one active and one inactive.
            int active = Sql("insert into dbo.mst_dealer_category (dealercategoryname, isactive, createddate) values (@p0, 'Y', now()) returning dealercategory_id", Unique("Cat"));
            int inactive = Sql("insert into dbo.mst_dealer_category (dealercategoryname, isactive, createddate) values (@p0, 'N', now()) returning dealercategory_id", Unique("Cat"));
            // Status Y lists only active categories, while an empty status lists them all.
            List<DealerCategoryMaster> categories = new DealerDB().GetAllDealerCategoryByStatus("Y");
            Assert.Contains(categories, c => c.DEALERCATEGORY_ID == active);
            Assert.DoesNotContain(categories, c => c.DEALERCATEGORY_ID == inactive);
            Assert.Contains(new DealerDB().GetAllDealerCategoryByStatus(""), c => c.DEALERCATEGORY_ID == inactive);
        }

        /// <summary>
        /// A 6-character upper-case code. The name is the code followed by ' type', which the paged
        /// list test checks through ProspectTypeName.
        /// </summary>
        internal static int NewProspectType(out string code)
        {
            code = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            return Sql("insert into dbo.cm_prospect_type (prospecttypecode, prospecttypename, isactive) values (@p0, @p0 || ' type', 'Y') returning prospecttype_id", code);
        }

        internal static ProspectMaster AddProspect(int typeId, string plant, Place place, string name = null, int categoryId = 0)
        {
            name = name ?? Unique("Prospect");
            // The library makes the code from the type code, an underscore and a count that starts
            // at 1.
            string code = new ProspectDB().GetNewProspectCode(typeId);
            // Takes the rows of the full category list that match categoryId and gives them a 5
            // percent discount; with no match the prospect gets no category.
            var categories = new ProspectDB().GetAllProspectProductCategoryList().Where(c => c.ProductCategory_Id == categoryId).ToList();
            categories.ForEach(c => c.DiscountPercentage = 5m);
            // Two addresses: the default Main and a Depot.
            new ProspectDB().AddProspect(new ProspectMaster { PROSPECTCODE = code, PROSPECTNAME = name, PROSPECTTYPE_ID = typeId, PLANT = plant, ISACTIVE = "Y", PROSPECT_EMAILID = code + "@p.in" },
                new List<ProspectAddressMaster> {
                    new ProspectAddressMaster { PROSPECT_ADDRESS1 = "Main", CITY_ID = place.City, PIN_ID = place.Pin, IS_DEFAULT = "Y" },
                    new ProspectAddressMaster { PROSPECT_ADDRESS1 = "Depot", CITY_ID = place.City, PIN_ID = place.Pin, IS_DEFAULT = "N" } },
                categories);
            // Read back by its new code among the type's active prospects.
            return new ProspectDB().GetAllActiveProspectByProspectType(typeId).Single(p => p.PROSPECTCODE == code);
        }

        [Fact]
        public void ProspectEditSavesTheCategoryRowsItReadsWithTheirDiscounts()
        {
            NewPlant(out string plant);
            Place place = NewCity();
            int categoryId = NewCategory(out _);
            ProspectMaster prospect = AddProspect(NewProspectType(out _), plant, place, categoryId: categoryId);
            // The prospect's own category rows are handed back with the prospect id set and an 8
            // percent discount, and the update saves that discount.
            var rows = new ProspectDB().GetProspectProductCategoryByProspectId(prospect.PROSPECT_ID).Where(c => c.ProductCategory_Id == categoryId).ToList();
            rows.ForEach(c => { c.PROSPECT_ID = prospect.PROSPECT_ID; c.DiscountPercentage = 8m; });
            new ProspectDB().UpdateProspect(prospect, new List<ProspectAddressMaster>(), rows);
            Assert.Equal(8m, new ProspectDB().GetProspectProductCategoryByProspectId(prospect.PROSPECT_ID).Single(c => c.ProductCategory_Id == categoryId).DiscountPercentage);
        }

        [Fact]
        public void ProspectIsAddedEditedAndReadWithAddressesAndCategories()
        {
            NewPlant(out string plant);
            Place place = NewCity();
            int typeId = NewProspectType(out string typeCode), categoryId = NewCategory(out _);
            // Before any prospect of the new type exists, the next code ends in _1; after one
            // exists, it ends in _2.
            Assert.Equal(typeCode + "_1", new ProspectDB().GetNewProspectCode(typeId));
            ProspectMaster prospect = AddProspect(typeId, plant, place, categoryId: categoryId);
            Assert.Equal(typeCode + "_1", prospect.PROSPECTCODE);
            Assert.Equal(typeCode + "_2", new ProspectDB().GetNewProspectCode(typeId));

            // A new prospect reads Y in APNTD_FLAG.
            Assert.Equal("Y", new ProspectDB().GetByProspectId(prospect.PROSPECT_ID).APNTD_FLAG);
            Assert.Equal(prospect.PROSPECTNAME, new ProspectDB().GetProspectByProspectId(prospect.PROSPECT_ID).PROSPECTNAME);
            Assert.Contains(new ProspectDB().GetAllProspectList(), p => p.PROSPECT_ID == prospect.PROSPECT_ID);
            Assert.Equal(2, new ProspectDB().GetProspectAddressByProspectId(prospect.PROSPECT_ID).Count);
            Assert.Contains(new ProspectDB().GetAllProspectAddressList(), a => a.PROSPECT_ID == prospect.PROSPECT_ID);
            ProspectProductCategoryMaster category = new ProspectDB().GetProspectProductCategoryByProspectId(prospect.PROSPECT_ID).Single(c => c.ProductCategory_Id == categoryId);
            Assert.Equal(5m, category.DiscountPercentage);
            // The full category list shows the category with no discount, apart from the 5 percent
            // saved for this prospect.
            Assert.Contains(new ProspectDB().GetAllProspectProductCategoryList(), c => c.ProductCategory_Id == categoryId && c.DiscountPercentage == 0);

            // An edit replaces the addresses and categories.
            prospect.PROSPECTNAME = Unique("Edited");
            new ProspectDB().UpdateProspect(prospect,
                new List<ProspectAddressMaster> { new ProspectAddressMaster { PROSPECT_ID = prospect.PROSPECT_ID, PROSPECT_ADDRESS1 = "New", CITY_ID = place.City, PIN_ID = place.Pin, IS_DEFAULT = "Y" } },
                new List<ProspectProductCategoryMaster>());
            Assert.Equal(prospect.PROSPECTNAME, new ProspectDB().GetByProspectId(prospect.PROSPECT_ID).PROSPECTNAME);
            Assert.Equal("New", new ProspectDB().GetProspectAddressByProspectId(prospect.PROSPECT_ID).Single().PROSPECT_ADDRESS1);
            // An id of 0 means the category is still listed for the prospect but has no saved row
            // after the edit.
            Assert.Equal(0, new ProspectDB().GetProspectProductCategoryByProspectId(prospect.PROSPECT_ID).Single(c => c.ProductCategory_Id == categoryId).ProspectProdCategory_Id);

            // Types: the active ones only.
            int inactive = Sql("insert into dbo.cm_prospect_type (prospecttypecode, isactive) values ('OFF', 'N') returning prospecttype_id");
            // Only active types are listed, and every type that GetAllProspectTypeByUserId returns
            // for a user of a new plant is active.
            Assert.Contains(new ProspectDB().GetAllActiveProspectType(), t => t.PROSPECTTYPE_ID == typeId);
            Assert.DoesNotContain(new ProspectDB().GetAllActiveProspectType(), t => t.PROSPECTTYPE_ID == inactive);
            Assert.All(new ProspectDB().GetAllProspectTypeByUserId(NewUser(NewPlant(out _))), t => Assert.Equal("Y", t.ISACTIVE));
        }

        [Fact]
        public void ProspectListOfThePlantIsSearchedSortedAndPaged()
        {
            int plantId = NewPlant(out string plant);
            Place place = NewCity();
            int typeId = NewProspectType(out _);
            // Three prospects of the plant; a fourth belongs to another plant and stays out of the
            // user's counts.
            var names = new[] { "Alpha", "Beta", "Gamma" }.Select(n => AddProspect(typeId, plant, place, Unique(n)).PROSPECTNAME).ToList();
            AddProspect(typeId, NewPlant(out _).ToString(), place);
            int user = NewUser(plantId);

            // Start 1 with length 1 asks for the second row of the sorted list. By name descending
            // the order is Gamma, Beta, Alpha, so the row is Beta, names[1].
            var request = new DataTablesRequest { Start = 1, Length = 1 };
            request.Columns.Add(new Column { Data = "PROSPECTNAME", IsOrdered = true, SortDirection = Column.OrderDirection.Descendant });
            int filtered = 0, total = 0;
            List<ProspectMaster> page = new ProspectDB().GetProspectList_Querable(request, user, ref filtered, ref total);
            // Total and filtered are both 3, since the other plant's prospect is not counted.
            Assert.Equal((3, 3), (total, filtered));
            Assert.Equal(names[1], page.Single().PROSPECTNAME);

            // Alpha's email is set to null, so the search runs over a null field.
            Sql("update dbo.prospect_hdr set prospect_emailid = null where prospectname = @p0", names[0]);
            // Searching for a tail of Gamma's unique name, from the first row, leaves one match
            // among three.
            request.Search.Value = names[2].Substring(6);
            request.Start = 0;
            page = new ProspectDB().GetProspectList_Querable(request, user, ref filtered, ref total);
            Assert.Equal((3, 1), (total, filtered));
            Assert.EndsWith("type", page.Single().ProspectTypeName);
            // A sorted column that is no prospect field (the grid's action column) is passed over.
            request.Columns.Add(new Column { Data = "", IsOrdered = true });
            Assert.Single(new ProspectDB().GetProspectList_Querable(request, user, ref filtered, ref total));
        }

        [Fact]
        public void CustomersOfCitiesAreDealersOrProspectsOfAType()
        {
            int plantId = NewPlant(out string plant);
            // Dealers a and b sit in the two searched cities and a third dealer is elsewhere. The
            // first city also holds one prospect of the type and one prospect of another type.
            Place place = NewCity(), second = NewCity(), elsewhere = NewCity();
            int typeId = NewProspectType(out string typeCode), user = NewUser(plantId);
            DealerMaster a = Sync(plant, place), b = Sync(plant, second);
            Sync(plant, elsewhere);
            ProspectMaster prospect = AddProspect(typeId, plant, place);
            AddProspect(NewProspectType(out _), plant, place);
            string cities = place.City + "," + second.City;

            // The DEALER lists return the dealers of the cities, and the PROSPECT list returns
            // only the prospect of the requested type.
            Assert.Equal(Ids(new[] { a, b }), Ids(new DealerDB().GetDealerByCityIds("DEALER", cities, 0, user)));
            Assert.Equal(new[] { a.DEALERCODE, b.DEALERCODE }.OrderBy(c => c), new DealerDB().GetAPICustomerByCityIds("DEALER", cities, 0, user).Select(c => c.CUSTOMERCODE).OrderBy(c => c));
            Assert.Equal(new[] { prospect.PROSPECT_ID }, new ProspectDB().GetCustomerByCityIds("PROSPECT", cities, typeId, user).Select(p => p.PROSPECT_ID));
            Assert.Equal(new[] { prospect.PROSPECT_ID }, new ProspectDB().GetAllProspectByProspectTypeandCityId(typeId, place.City).Select(p => p.PROSPECT_ID));
            // GetAllCustomerByCityId takes either a prospect type code, which gives prospects, or
            // DEALER, which gives dealers with their city name.
            Assert.Equal(new[] { prospect.PROSPECTCODE }, new ProspectDB().GetAllCustomerByCityId(place.City, typeCode).Select(c => c.CUSTOMERCODE));
            Customer dealer = new ProspectDB().GetAllCustomerByCityId(second.City, "DEALER").Single();
            Assert.Equal((b.DEALER_ID, second.CityName), (dealer.CUSTOMER_ID, dealer.CITYNAME));
        }

        [Fact]
        public void PartyGroupHoldsItsPartiesAndIsCheckedByName()
        {
            int plantId = NewPlant(out string plant);
            NewPlant(out string other);
            Place place = NewCity();
            DealerMaster a = Sync(plant, place), b = Sync(plant, place), c = Sync(other, place);
            string name = Unique("Group");
            // IsPartyGrpExist returns true while no group has the name, and false once one does.
            Assert.True(new PartyGroupDB().IsPartyGrpExist(name));
            // Insert returns the group code it saved. The group also holds c, which belongs to
            // another plant.
            string code = new PartyGroupDB().Insert(new PartyGroupHdrMaster { PARTYGRPCODE = "PG1", PARTYGRPNAME = name, ISACTIVE = "Y", PLANTID = plantId,
                PartyGrpDTL_IDs = new List<string> { a.DEALER_ID.ToString(), b.DEALER_ID.ToString(), c.DEALER_ID.ToString() } });
            Assert.Equal("PG1", code);
            Assert.False(new PartyGroupDB().IsPartyGrpExist(name));

            PartyGroupHdrMaster group = new PartyGroupDB().GetPartyGroupList().Single(g => g.PARTYGRPNAME == name);
            Assert.Equal(plantId, new PartyGroupDB().GetPartyGroupById(group.PARTYGRPHDR_ID).PLANTID);
            // With a plant id, only that plant's parties come back; with null, all three do.
            Assert.Equal(new[] { a.DEALER_ID, b.DEALER_ID }, new PartyGroupDB().GetPartiesOfPartyGrp(group.PARTYGRPHDR_ID, plantId).Select(p => p.PARTY_ID.Value).OrderBy(i => i));
            Assert.Equal(3, new PartyGroupDB().GetPartiesOfPartyGrp(group.PARTYGRPHDR_ID, null).Count);
            // GetAllExistingPartyGroupList leaves out the group whose id it is given, and with 0
            // it leaves this group in.
            Assert.DoesNotContain(new PartyGroupDB().GetAllExistingPartyGroupList(group.PARTYGRPHDR_ID), g => g.PARTYGRPHDR_ID == group.PARTYGRPHDR_ID);
            Assert.Contains(new PartyGroupDB().GetAllExistingPartyGroupList(0), g => g.PARTYGRPHDR_ID == group.PARTYGRPHDR_ID);

            // An update replaces the parties when it names some, and keeps them when it names none.
            group.PARTYGRPDESC = "edited";
            group.PartyGrpDTL_IDs = new List<string> { b.DEALER_ID.ToString() };
            new PartyGroupDB().Update(group);
            Assert.Equal(new[] { b.DEALER_ID }, new PartyGroupDB().GetPartiesOfPartyGrp(group.PARTYGRPHDR_ID, null).Select(p => p.PARTY_ID.Value));
            group.PartyGrpDTL_IDs = new List<string>();
            new PartyGroupDB().Update(group);
            Assert.Single(new PartyGroupDB().GetPartiesOfPartyGrp(group.PARTYGRPHDR_ID, null));
            // The description edit is saved by the updates as well.
            Assert.Equal("edited", new PartyGroupDB().GetPartyGroupById(group.PARTYGRPHDR_ID).PARTYGRPDESC);
        }

        [Fact]
        public void PartiesAreFilteredByAreaAndTheUsersPlant()
        {
            int plantId = NewPlant(out string plant);
            NewPlant(out string other);
            // All three cities share one district, and empty gets no dealer.
            Place place = NewCity(), second = NewCity(place), empty = NewCity(place);
            DealerMaster a = Sync(plant, place), b = Sync(plant, second);
            // The other plant's dealer and the inactive dealer in the same city are left out of
            // every list below.
            Sync(other, place);
            Sync(plant, place, deletionFlag: "X");
            // The user has no areas, so only the plant limits the parties.
            int user = NewUser(plantId);

            // By city ids and by the district (area type 4): the user's plant's active dealers, a row each.
            Assert.Equal(Ids(new[] { a, b }), new PartyGroupDB().GetAllPartyDTLByFilterid(6, "PARTYGROUP", place.City + "," + second.City + "," + empty.City, user).Select(p => p.PARTY_ID.Value).OrderBy(i => i));
            Assert.Equal(Ids(new[] { a, b }), new PartyGroupDB().GetAllDealerDTLAreaByFilterid(4, "DEALER", place.District.ToString(), user).Select(p => p.PARTY_ID.Value).OrderBy(i => i));
            // Area type 1 takes country ids and gives the same two dealers.
            Assert.Equal(Ids(new[] { a, b }), new PartyGroupDB().GetAllDealerDTLAreaByFilterid(1, "PARTYGROUP", place.Country.ToString(), user).Select(p => p.PARTY_ID.Value).OrderBy(i => i));
            // A city without dealers gives no party, but a row of its own on a page that isn't about parties.
            Assert.Empty(new PartyGroupDB().GetAllPartyDTLByFilterid(6, "PARTYGROUP", empty.City.ToString(), user));
            Assert.Null(new PartyGroupDB().GetAllPartyDTLByFilterid(6, "USERAREA", empty.City.ToString(), user).Single().PARTY_ID);
        }
    }
}
