/*
 * Exercises the travel data classes against the database in the way a caller would. Each test
 * first builds its own rows: designations, users, travel modes, components and city classes, all
 * under unique names. It then drives a TravelModeDB, TravelNormsDB or TravelExpenseDB method and
 * reads the outcome back through other methods of the same classes. Expense lines reach
 * InsertTravelExpenses as XML strings made by Xml<T>. That same call creates an expense when the
 * id is 0. With an id set it resaves the expense, or records an approval step when mode is
 * "APPROVAL". The three data class instances are static and shared by every test.
 */
using BusinessObject;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace DataAccess.Tests
{
    // Travel modes, approval mappings, travel norms and travel expenses, called as the DMS web site calls them.
    // Travel components and city classes are made by plain SQL.
    public class TravelTests
    {
        static readonly TravelExpenseDB Expenses = new TravelExpenseDB();
        static readonly TravelNormsDB Norms = new TravelNormsDB();
        static readonly TravelModeDB Modes = new TravelModeDB();

        static int Sql(string sql, params object[] values) => EmployeeTests.Sql(sql, values);

        /// <summary>
        /// The id is found again by the unique name rather than taken from AddDesignation. The name
        /// is handed out so a test can compare it with names joined into later reads.
        /// </summary>
        static int NewDesignation(out string name)
        {
            string n = name = GeographyTests.Unique("Designation");
            new DesignationDB().AddDesignation(new DesignationMaster { DESIGNATIONNAME = n, ISACTIVE = "Y" });
            return new DesignationDB().GetAllDesignation().Single(d => d.DESIGNATIONNAME == n).DESIGNATION_ID;
        }

        /// <summary>
        /// The email is derived from the random code so the new employee can be found again by it.
        /// The user gets the same code and links to that employee, so the user's designation and
        /// plant come only through the employee. Norm lookups and approval routing depend on that
        /// link.
        /// </summary>
        static int NewUser(int designationId, int plantId, out string code)
        {
            code = Guid.NewGuid().ToString("N").Substring(0, 10);
            new EmployeeDB().AddEmployee(new EmployeeMaster { EMPCODE = code, EMPNAME = code, PLANT_ID = plantId, DESIGNATION_ID = designationId, EMAIL = code + "@t.in", ISACTIVE = "Y" }, new List<Employee_Address>());
            int empId = new EmployeeDB().GetByEmailId(code + "@t.in").EMP_ID;
            new UserDB().AddUser(new UserMaster { USERCODE = code, EMP_ID = empId, ISACTIVE = "Y" }, new List<MenuPermissionMapMaster>());
            return new UserDB().GetByUserCode(code).USER_ID;
        }

        /// <summary>
        /// Puts the user in a plant of its own, so no approver from another test shares it.
        /// </summary>
        static int NewUser(int designationId) => NewUser(designationId, EmployeeTests.NewPlant(), out _);

        /// <summary>
        /// Rate 8 and type ROAD are the values the first test reads back.
        /// </summary>
        static int NewMode(out string name)
        {
            string n = name = GeographyTests.Unique("Mode");
            Modes.Insert(new TravelModeMaster { TRAVELMODENAME = n, RATE = 8, ISACTIVE = "Y", MODETYPE = "ROAD" });
            return Modes.GetAllTravelMode().Single(m => m.TRAVELMODENAME == n).TRAVELMODEID;
        }

        /// <summary>
        /// cityClass "Y" makes a component whose norm amounts are set per city class; "N" makes one
        /// with a single flat amount. status becomes isactive, so passing "N" gives an inactive
        /// component.
        /// </summary>
        static int NewComponent(string cityClass, string status = "Y") =>
            Sql("insert into dbo.mst_travelcomponent (coponentname, isactive, iscityclasscomp) values (@p0, @p1, @p2) returning travelcompid", GeographyTests.Unique("Comp"), status, cityClass);

        /// <summary>
        /// Every city class is named 'A'; only the returned id tells them apart.
        /// </summary>
        static int NewCityClass() => Sql("insert into dbo.mst_cityclass (classname, isactive) values ('A', 'Y') returning cityclass_id");

        /// <summary>
        /// XmlSerializer writes the list under its default root element for List&lt;T&gt;, one
        /// child per row. Zero rows give an empty list document, not an empty string.
        /// </summary>
        internal static string Xml<T>(params T[] rows)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(List<T>)).Serialize(writer, rows.ToList());
            return writer.ToString();
        }

        /// <summary>
        /// toDate is always one day after from, so the expense covers two days; IsTravelDateExist
        /// relies on that range later. The empty XML fields mean no lines of that kind. id 0 makes
        /// a new expense; a set id resaves that expense. status goes in as text, for example 1
        /// becomes "1".
        /// </summary>
        internal static TravelExpHDRMaster Expense(int userId, DateTime from, int status = 1, int id = 0) => new TravelExpHDRMaster
        {
            trvlExpId = id, fromDate = from, toDate = from.AddDays(1), createdId = userId, createdBy = "t", total_Amount = 0, mode = "SAVE",
            status = status.ToString(), XmltravelDetails = "", XmltiffinDetails = "", XmllodgingDetails = "", XmlotherDetails = "", XmlFareDetails = ""
        };

        /// <summary>
        /// InsertTravelExpenses hands back a code, not an id. This turns the code into the id that
        /// the read methods take.
        /// </summary>
        internal static int Id(string code) => Sql("select trvlexpid from dbo.travel_exp_hdr where travelexpcode = @p0", code);

        /// <summary>
        /// The empty TRAVELNORMSCODE is filled in by AddTravelNorm; the test expects the result to
        /// begin with "TN".
        /// </summary>
        static TravelNormsHDRMaster NormHeader(int designationId) =>
            new TravelNormsHDRMaster { DESIGNATIONID = designationId, TRAVELNORMSCODE = "", ISACTIVE = "Y", CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" };

        /// <summary>
        /// normId 0 is for a new norm. A resave passes the norm's id so the detail row belongs to
        /// it. A null cityClass marks a flat amount.
        /// </summary>
        static TravelNormsDTLMaster Amount(int comp, int? cityClass, decimal amount, int normId = 0) => new TravelNormsDTLMaster
            { TRAVELNORMSID = normId, TRAVELCOMPID = comp, CITYCLASSID = cityClass, TRAVELAMOUNT = amount, CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" };

        /// <summary>
        /// Each mode map takes the header's TRAVELNORMSID. That is 0 for a new header and the real
        /// id on a resave. The returned string is the norm's code.
        /// </summary>
        static string Norm(TravelNormsHDRMaster header, int[] modes, params TravelNormsDTLMaster[] amounts) => Norms.AddTravelNorm(header, amounts.ToList(),
            modes.Select(m => new TravelNorms_ModeMapMaster { TRAVELNORMSID = header.TRAVELNORMSID, TRAVELMODEID = m, CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" }).ToList());

        [Fact]
        public void TravelModeIsAddedEditedListedAndNameChecked()
        {
            // A taken name with id 0 must be refused (false). The same name with the mode's own id
            // must pass (true).
            int id = NewMode(out string name);
            TravelModeMaster mode = Modes.GetByTravelModeId(id);
            Assert.Equal(new object[] { name, 8m, "ROAD" }, new object[] { mode.TRAVELMODENAME, mode.RATE, mode.MODETYPE });
            Assert.False(Modes.IsTravelModeNameAllow(name, 0));
            Assert.True(Modes.IsTravelModeNameAllow(name, id));

            // The rename and deactivation go through one Update. The list by status "Y" must then
            // drop the mode. Status "" lists it still, with its name read back in upper case.
            mode.TRAVELMODENAME = GeographyTests.Unique("Train");
            mode.ISACTIVE = "N";
            Modes.Update(mode);
            Assert.DoesNotContain(Modes.GetAllTravelModeByStatus("Y"), m => m.TRAVELMODEID == id);
            Assert.Equal(mode.TRAVELMODENAME.ToUpper(), Modes.GetAllTravelModeByStatus("").Single(m => m.TRAVELMODEID == id).TRAVELMODENAME);
        }

        [Fact]
        public void ApprovalMappingIsAddedEditedListedAndDeleted()
        {
            // designation is the one being mapped; first and second are the designations that
            // approve its claims.
            int designation = NewDesignation(out _), first = NewDesignation(out _), second = NewDesignation(out _);
            Assert.False(Modes.IsMappingExist(designation));
            // A header with one level-1 final approver. The first call for a designation creates
            // the mapping, and IsMappingExist turns true.
            Modes.AddTravelApprovalDegignationMapping(new TravelApprovalHdrMaster { DESIGNATIONID = designation, ISACTIVE = "Y" },
                new List<TravelApprovalDtlMaster> { new TravelApprovalDtlMaster { APPROVAL_DESIGNATIONID = first, APPROVALLEVEL = 1, ISFINALAPPROVAL = "Y" } });
            Assert.True(Modes.IsMappingExist(designation));
            int id = Modes.GetAllTravelApprovalDegignationMapping().Single(m => m.DESIGNATIONID == designation).TVLAPPROVALID;

            TravelApprovalHdrMaster mapping = Modes.GetTravelApprovalDegignationMappingById(id);
            Assert.Equal(first, mapping.travelApprovalDtlMasterLsit.Single().APPROVAL_DESIGNATIONID);
            // The mapping read back is passed in again with its id, and the new detail list
            // replaces the old one. Level 1 is no longer final; level 2 becomes the final
            // approver.
            Modes.AddTravelApprovalDegignationMapping(mapping, new List<TravelApprovalDtlMaster> {
                new TravelApprovalDtlMaster { TVLAPPROVALID = id, APPROVAL_DESIGNATIONID = first, APPROVALLEVEL = 1, ISFINALAPPROVAL = "N" },
                new TravelApprovalDtlMaster { TVLAPPROVALID = id, APPROVAL_DESIGNATIONID = second, APPROVALLEVEL = 2, ISFINALAPPROVAL = "Y" } });
            Assert.Equal(new int?[] { first, second }, Modes.GetTravelApprovalDegignationMappingById(id).travelApprovalDtlMasterLsit.OrderBy(d => d.APPROVALLEVEL).Select(d => d.APPROVAL_DESIGNATIONID));

            // Deleting is soft. The header stays readable by id with ISACTIVE "N", but leaves the
            // full list.
            Modes.DeleteTravelApprovalDesignationMapping(id);
            Assert.Equal("N", Modes.GetTravelApprovalDegignationMappingById(id).ISACTIVE);
            Assert.DoesNotContain(Modes.GetAllTravelApprovalDegignationMapping(), m => m.TVLAPPROVALID == id);
        }

        [Fact]
        public void TravelNormIsSavedWithAmountsAndModesReadListedAndDeleted()
        {
            int designation = NewDesignation(out string designationName), mode = NewMode(out _);
            // flat has a flat amount in the norm. byClass has an amount per city class. unused is
            // active but has no amount. inactive is flat but not active.
            int flat = NewComponent("N"), byClass = NewComponent("Y"), unused = NewComponent("N"), inactive = NewComponent("N", "N");
            int cityClass = NewCityClass();
            // A new norm with one mode, 150 for flat, and 900 for byClass in cityClass.
            string code = Norm(NormHeader(designation), new[] { mode }, Amount(flat, null, 150), Amount(byClass, cityClass, 900));
            Assert.StartsWith("TN", code);
            TravelNormsHDRMaster norm = Norms.GetAllTravelNorms().Single(n => n.TRAVELNORMSCODE == code);
            Assert.Equal(designationName, norm.DesignationName);
            int id = norm.TRAVELNORMSID;
            Assert.Equal(designation, Norms.GetByTravelNormId(id).DESIGNATIONID);

            // Components by status and city class, with this norm's amounts of those without a city class.
            List<TravelComponentMaster> flats = Norms.GetAllTravelComponetByStatus("Y", "N", id);
            Assert.Equal(150m, flats.Single(c => c.TRAVELCOMPID == flat).TravelAmount);
            Assert.Null(flats.Single(c => c.TRAVELCOMPID == unused).TravelAmount);
            Assert.DoesNotContain(flats, c => c.TRAVELCOMPID == inactive || c.TRAVELCOMPID == byClass);
            Assert.Contains(Norms.GetAllTravelComponetByStatus("", "N", id), c => c.TRAVELCOMPID == inactive);
            Assert.Null(Norms.GetAllTravelComponetByStatus("Y", "Y", id).Single(c => c.TRAVELCOMPID == byClass).TravelAmount);
            Assert.Equal(new[] { flat }, Norms.GetAllNotCityClassTravelCompByTravelNormId(id, "N").Select(c => c.TRAVELCOMPID));
            // Only the per-class amount comes back as a detail row. Flat amounts are read through
            // the component lists above.
            TravelNormsDTLMaster classAmount = Norms.GetAllTravelNormsDTLByTravelNormId(id).Single();
            Assert.Equal(new object[] { byClass, cityClass, 900m }, new object[] { classAmount.TRAVELCOMPID, classAmount.CITYCLASSID, classAmount.TRAVELAMOUNT });
            Assert.Equal(new[] { mode }, Norms.GetAllTravelNormsModeMapByTravelNormId(id).Select(m => m.TRAVELMODEID));

            // Saved again: same code, rows replaced.
            norm.MODIFIEDBY = "u";
            // The resave passes no modes and only a 200 flat amount. The code stays the same, flat
            // reads 200, and both the class amount and the mode map are gone.
            Assert.Equal(code, Norm(norm, new int[0], Amount(flat, null, 200, id)));
            Assert.Equal(200m, Norms.GetAllNotCityClassTravelCompByTravelNormId(id, "N").Single().TravelAmount);
            Assert.Empty(Norms.GetAllTravelNormsDTLByTravelNormId(id));
            Assert.Empty(Norms.GetAllTravelNormsModeMapByTravelNormId(id));

            // After delete the norm can no longer be read by id, and no amounts remain for it.
            Norms.DeleteTravelNorms(id);
            Assert.Null(Norms.GetByTravelNormId(id));
            Assert.Empty(Norms.GetAllNotCityClassTravelCompByTravelNormId(id, "N"));
        }

        [Fact]
        public void ExpenseIsSavedWithItsLinesAndShowsTheNormBesideTheClaim()
        {
            // tiffin is a flat component and lodging a per-class one. The user's designation gets
            // the norm below.
            int designation = NewDesignation(out _), mode = NewMode(out _), tiffin = NewComponent("N"), lodging = NewComponent("Y");
            int cityClass = NewCityClass();
            int otherClass = NewCityClass();
            DealerTests.Place place = DealerTests.NewCity();
            // The new city is put in cityClass. A lodging in that city should then be measured
            // against 900, not otherClass's 500.
            Sql("update dbo.cm_city set cityclass_id = @p0 where city_id = @p1", cityClass, place.City);
            Norm(NormHeader(designation), new[] { mode }, Amount(tiffin, null, 150), Amount(lodging, cityClass, 900), Amount(lodging, otherClass, 500));
            int userId = NewUser(designation);
            // The norm reaches the user through the user's employee designation, so the user's
            // allowed modes are the norm's modes.
            Assert.Equal(new[] { mode }, Expenses.GetNormDTLById(userId).Select(m => m.TRAVELMODEID));

            DateTime day = new DateTime(2026, 3, 2);
            TravelExpHDRMaster expense = Expense(userId, day);
            expense.total_Amount = 1500;
            // Each detail kind travels as its own XML string. The lodging line's city decides
            // which city-class amount applies.
            expense.XmltravelDetails = Xml(new TravelExpDetailMaster { DATE = day, TIME = new TimeSpan(9, 30, 0), SOURCE = "Pune", DESTINATION = "Nashik", TRAVELMODEID = mode, FARE = 200, DISTANCE = 25 });
            expense.XmlFareDetails = Xml(new TravelFareMaster { FROMSTATION = place.City, TOSTATION = place.City, DEPDATE = day, DEPTIME = "08:00", TRAVELMODE = mode, TICKETNO = "T1", FARE = 160 });
            expense.XmllodgingDetails = Xml(new TravelLodgingMaster { CITYID = place.City, FROMDATE = day, TODATE = day.AddDays(1), NIGHTSPENT = 1, AMOUNT = 1000, BILLNO = "B7" });
            expense.XmltiffinDetails = Xml(new TravelTiffinMaster { EXPDATE = day, AMOUNT = 120, REMARK = "lunch" });
            expense.XmlotherDetails = Xml(new TravelOtherMaster { DATE = day, OTHEREXP_AMOUNT = 20, REMARK = "toll" });
            // The claimed value beside the norm for each component, keyed by the component id as
            // text.
            expense.NormedValist = new List<NormedValue> {
                new NormedValue { key = tiffin.ToString(), NormValue = 150, ActualValue = 120 },
                new NormedValue { key = lodging.ToString(), NormValue = 900, ActualValue = 1000 } };
            // A new expense gets a code beginning with "TRV".
            string code = Expenses.InsertTravelExpenses(expense);
            Assert.StartsWith("TRV", code);
            int id = Id(code);

            TravelExpHDRMaster saved = Expenses.GetByTravelExpId(id);
            Assert.Equal(new object[] { day, 1500m, userId, "1" }, new object[] { saved.fromDate, saved.total_Amount, saved.createdId, saved.status });
            Assert.Equal(new[] { code }, Expenses.GetTravelExpenseByUserId(userId).Select(e => e.TRAVELEXPCODE));
            TravelExpDetailMaster travel = Expenses.GetTravelExpBytrvlexpId(id).Single();
            Assert.Equal(new object[] { "Nashik", new TimeSpan(9, 30, 0), 200m, 25m }, new object[] { travel.DESTINATION, travel.TIME, travel.FARE, travel.DISTANCE });
            Assert.Equal("T1", Expenses.GetFareBytrvlexpId(id).Single().TICKETNO);
            Assert.Equal(new object[] { 1000m, "B7", 1 }, Expenses.GetLodgingExpBytrvlexpId(id).Select(l => new object[] { l.AMOUNT, l.BILLNO, l.NIGHTSPENT }).Single());
            Assert.Equal("lunch", Expenses.GetTiffinExpBytrvlexpId(id).Single().REMARK);
            Assert.Equal(20m, Expenses.GetOtherExpBytrvlexpId(id).Single().OTHEREXP_AMOUNT);
            Assert.Equal("toll", Expenses.TravelOtherExpBytravelCode(code).Single().REMARK);

            // The norm's value (of the lodging city's class) beside the claim; allowed: each claim up to its norm.
            Assert.Equal(new decimal?[] { 150, 120, 900, 1000 }, Expenses.GetTravelNormedValue(id, userId).OrderBy(n => n.TRAVELCOMPID).SelectMany(n => new[] { n.NORMVALUE, n.ACTUALVALUE }));
            TravelExpNormedValMaster allowed = Expenses.GetAllowNormedValue(id, userId);
            // The allowed total takes each claim up to its norm: min(150, 120) + min(900, 1000) =
            // 120 + 900 = 1020. The actual total is 120 + 1000 = 1120.
            Assert.Equal(new object[] { 1020m, 1120m }, new object[] { allowed.NORMVALUE, allowed.ACTUALVALUE });

            // A date it covers is taken; saved again, its lines are replaced.
            Assert.Equal("EXIST", Expenses.IsTravelDateExist(userId, day.AddDays(1)));
            Assert.Equal("NOTEXIST", Expenses.IsTravelDateExist(userId, day.AddDays(2)));
            // Built fresh with the same id. Only the tiffin XML is filled, so the other kinds are
            // sent empty.
            TravelExpHDRMaster edit = Expense(userId, day, 1, id);
            edit.XmltiffinDetails = Xml(new TravelTiffinMaster { EXPDATE = day, AMOUNT = 90 }, new TravelTiffinMaster { EXPDATE = day.AddDays(1), AMOUNT = 60 });
            Assert.Equal(code, Expenses.InsertTravelExpenses(edit));
            // Two tiffin lines, 90 + 60 = 150, replace the single 120 line. The lodging lines go
            // because the resave sent none.
            Assert.Equal(150m, Expenses.GetTiffinExpBytrvlexpId(id).Sum(t => t.AMOUNT));
            Assert.Empty(Expenses.GetLodgingExpBytrvlexpId(id));
            // The resave sends no NormedValist, and the tiffin's stored actual value then reads
            // back as null.
            Assert.Null(Expenses.GetTravelNormedValue(id, userId).Single(n => n.TRAVELCOMPID == tiffin).ACTUALVALUE);
        }

        [Fact]
        public void ExpenseIsClaimedAgainstTheUsersDsrVisits()
        {
            // EMP_ID is nullable on the user; here it is set, since NewUser always links an
            // employee.
            int userId = NewUser(NewDesignation(out _)), emp = new UserDB().GetByUserId(userId).EMP_ID.Value, city = DealerTests.NewCity().City;
            DateTime day = new DateTime(2026, 4, 6);
            var dsr = new DSR_DTLDB();
            List<DSR_DTLMaster> visits = dsr.GetAlldsr_dtllist(DsrTests.Plan(userId, emp, day, DsrTests.Visit(city, day.AddHours(10), "Shop"), DsrTests.Visit(city, day.AddHours(12), "Shop")));
            int approved = visits[0].DTLPLAN_ID, pending = visits[1].DTLPLAN_ID;
            DsrTests.Fill(approved, day.AddHours(10), "met");
            DsrTests.Fill(pending, day.AddHours(12), "met");
            // A visit nine days later is approved along with the first one. It lies outside every
            // from-to range below, which shows that the range bounds the lists.
            DSR_DTLMaster later = dsr.GetAlldsr_dtllist(DsrTests.Save("UNPLANNED", userId, emp, day.AddDays(9), DsrTests.Visit(city, day.AddDays(9), "Shop", day.AddDays(9)))).Single();
            Assert.Equal("APPROVED", dsr.ApproveDSRDTL(new List<DSR_DTLMaster> { visits[0], later }, DealerTests.NewUser(EmployeeTests.NewPlant(), city), "APPROVE"));
            DateTime from = day.AddDays(-1), to = day.AddDays(1);
            // The approved list holds only the approved visit in range. The other list holds every
            // filled visit in range, approved or not.
            Assert.Equal(new[] { approved }, Expenses.GetApprovedDSRDTLByUserId(userId, from, to).Select(v => v.DTLPLAN_ID));
            Assert.Equal(new[] { approved, pending }, Expenses.GetTravelExpDSRDTLByUserId(userId, from, to).Select(v => v.DTLPLAN_ID));

            TravelExpHDRMaster expense = Expense(userId, day);
            // The travel line is tied to the approved visit through DSRDTLID. That claims the
            // visit for this expense.
            expense.XmltravelDetails = Xml(new TravelExpDetailMaster { DSRDTLID = approved, DATE = day, SOURCE = "A", DESTINATION = "B", FARE = 50 });
            int id = Id(Expenses.InsertTravelExpenses(expense));
            Assert.Equal("Shop", Expenses.GetTravelExpById(userId, id).Single(v => v.DTLPLAN_ID == approved).PROSPECTNAME);
            // A claimed visit leaves both open lists. Read with the claiming expense's id, it
            // shows again; id + 1 is any other expense, which does not see it.
            Assert.Empty(Expenses.GetApprovedDSRDTLByUserId(userId, from, to));
            Assert.Equal(new[] { pending }, Expenses.GetTravelExpDSRDTLByUserId(userId, from, to).Select(v => v.DTLPLAN_ID));
            Assert.Equal(new[] { approved, pending }, Expenses.GetDSRDTLByUserId(userId, from, to, id).Select(v => v.DTLPLAN_ID));
            Assert.Equal(new[] { pending }, Expenses.GetDSRDTLByUserId(userId, from, to, id + 1).Select(v => v.DTLPLAN_ID));
        }

        [Fact]
        public void DsrVisitsShowTheirCustomer()
        {
            int userId = NewUser(NewDesignation(out _)), emp = new UserDB().GetByUserId(userId).EMP_ID.Value, city = DealerTests.NewCity().City;
            DateTime day = new DateTime(2026, 5, 6);
            DSR_DTLMaster visit = DsrTests.Visit(city, day, "Shop", day);
            // The customer row gets a random code through SQL string concatenation. Only its
            // dealer_id matters, and the listed visit must carry it.
            visit.CustomerID = Sql("insert into dbo.adm_dealer (dealercode, dealername, isactive) values ('C' || floor(random() * 1e8), 'Customer', 'Y') returning dealer_id");
            DsrTests.Save("UNPLANNED", userId, emp, day, visit);
            Assert.Equal(visit.CustomerID, Expenses.GetTravelExpDSRDTLByUserId(userId, day.AddDays(-1), day.AddDays(1)).Single().CustomerID);
        }

        [Fact]
        public void SubmittedExpenseIsApprovedLevelByLevelOrRejected()
        {
            int plant = EmployeeTests.NewPlant();
            int claimantDesignation = NewDesignation(out _), firstDesignation = NewDesignation(out _), secondDesignation = NewDesignation(out _);
            // Claims of claimantDesignation go first to firstDesignation at level 1, then to
            // secondDesignation at level 2, which is final.
            Modes.AddTravelApprovalDegignationMapping(new TravelApprovalHdrMaster { DESIGNATIONID = claimantDesignation, ISACTIVE = "Y" },
                new List<TravelApprovalDtlMaster> {
                    new TravelApprovalDtlMaster { APPROVAL_DESIGNATIONID = firstDesignation, APPROVALLEVEL = 1, ISFINALAPPROVAL = "N" },
                    new TravelApprovalDtlMaster { APPROVAL_DESIGNATIONID = secondDesignation, APPROVALLEVEL = 2, ISFINALAPPROVAL = "Y" } });
            // Approvers share the claimant's plant. otherPlant holds the first approver's
            // designation but sits in a separate plant.
            int claimant = NewUser(claimantDesignation, plant, out _), first = NewUser(firstDesignation, plant, out _), second = NewUser(secondDesignation, plant, out _);
            int otherPlant = NewUser(firstDesignation);
            DateTime day = new DateTime(2026, 5, 4);

            // Status 2 submits the expense. Status 1, as in the other tests, only saves it.
            TravelExpHDRMaster submitted = Expense(claimant, day, 2);
            submitted.REMARKS = "please";
            int id = Id(Expenses.InsertTravelExpenses(submitted));
            // Read for an approver, GetTravelExpenseByUserId lists the expenses waiting at that
            // approver's level in their plant. So only first sees it now.
            Assert.Contains(Expenses.GetTravelExpenseByUserId(first), e => e.trvlExpId == id);
            Assert.DoesNotContain(Expenses.GetTravelExpenseByUserId(second), e => e.trvlExpId == id);
            Assert.DoesNotContain(Expenses.GetTravelExpenseByUserId(otherPlant), e => e.trvlExpId == id);

            // An approval step reuses the expense's id with the approver as creator. status 3
            // approves and 4 rejects; mode "APPROVAL" routes the call to the approval path.
            TravelExpHDRMaster Act(int approver, int status, string remarks)
            {
                TravelExpHDRMaster step = Expense(approver, day, status, id);
                step.mode = "APPROVAL";
                step.REMARKS = remarks;
                return step;
            }
            Expenses.InsertTravelExpenses(Act(first, 3, "ok"));
            // A non-final approval keeps status "2" and moves APPROVALLEVEL to 2. The expense then
            // waits for second and leaves first's list.
            Assert.Equal(("2", 2), (Expenses.GetByTravelExpId(id).status, Expenses.GetByTravelExpId(id).APPROVALLEVEL));
            Assert.Contains(Expenses.GetTravelExpenseByUserId(second), e => e.trvlExpId == id);
            Assert.DoesNotContain(Expenses.GetTravelExpenseByUserId(first), e => e.trvlExpId == id);
            // A second action by the level-1 approver, once past that level, returns "" and is
            // expected to have no effect.
            Assert.Equal("", Expenses.InsertTravelExpenses(Act(first, 3, "again")));
            Expenses.InsertTravelExpenses(Act(second, 3, "fine"));
            Assert.Equal("3", Expenses.GetByTravelExpId(id).status);
            Assert.Equal("ok", Expenses.GetApprovalBytrvlexpId(id, 1).REMARKS);
            Assert.Equal(second, Expenses.GetApprovalBytrvlexpId(id, 2).APPROVALID);
            // The approval history begins with the claimant's own submit remarks, then each
            // approver's remarks in order.
            Assert.Equal(new[] { "please", "ok", "fine" }, Expenses.GetTravelApprovalList(id).Select(a => a.REMARKS));

            // A rejected expense frees its dates.
            id = Id(Expenses.InsertTravelExpenses(Expense(claimant, day.AddDays(7), 2)));
            Expenses.InsertTravelExpenses(Act(first, 4, "no"));
            Assert.Equal("4", Expenses.GetByTravelExpId(id).status);
            // Rejected with status 4, the expense no longer holds its dates, so the same day reads
            // "NOTEXIST".
            Assert.Equal("NOTEXIST", Expenses.IsTravelDateExist(claimant, day.AddDays(7)));
        }

        [Fact]
        public void OtherExpenseBreakdownIsKeptByDayAndMovedUnderTheSavedExpense()
        {
            int userId = NewUser(NewDesignation(out _), EmployeeTests.NewPlant(), out string userCode);
            int[] accounts = new[] { GeographyTests.Unique("Fuel"), GeographyTests.Unique("Toll") }.Select(name =>
            {
                new AccountDB().AddAccount(new AccountMaster { ACCOUNTNAME = name, ISACTIVE = "Y" });
                return new AccountDB().GetAllAccount().Single(x => x.ACCOUNTNAME == name).ACCOUNTID;
            }).ToArray();
            DateTime day = new DateTime(2026, 6, 8);
            string xml = Xml(new TravelOtherDTLMaster { ACCOUNTID = accounts[0], AMOUNT = 40 }, new TravelOtherDTLMaster { ACCOUNTID = accounts[1], AMOUNT = 60 });
            // Breakdown rows are stored before any expense exists. They are keyed by the day,
            // given as a yyyy-MM-dd string, and the user's code.
            Assert.Equal("Success", Expenses.InsertOtherDtl(xml, "2026-06-08", userCode, "t"));
            List<TravelOtherDTLMaster> pending = Expenses.GetOtherDTLByDate(day, userId);
            Assert.Equal(new int?[] { accounts[0], accounts[1] }, pending.Select(p => p.ACCOUNTID));
            // Not yet tied to an expense, the pending rows have a null OTHERID.
            Assert.All(pending, p => Assert.Null(p.OTHERID));

            TravelExpHDRMaster expense = Expense(userId, day);
            expense.XmlotherDetails = Xml(new TravelOtherMaster { DATE = day, OTHEREXP_AMOUNT = 100 });
            string code = Expenses.InsertTravelExpenses(expense);
            int otherId = Expenses.TravelOtherExpBytravelCode(code).Single().OTHER_ID;
            // Links the day's pending breakdown rows to the saved other-expense row. Their
            // amounts, 40 + 60 = 100, match that row's 100.
            Assert.Equal("Success", Expenses.InsertUpdateOtherDTL(otherId, userId, day));
            List<TravelOtherDTLMaster> saved = Expenses.GetOtherDTLByDate(day, userId);
            Assert.Equal(100m, saved.Sum(p => p.AMOUNT));
            Assert.All(saved, p => Assert.Equal(otherId, p.OTHERID));
        }

        [Fact]
        public void AttachmentsAreAddedListedAndDeleted()
        {
            int userId = NewUser(NewDesignation(out _));
            int id = Id(Expenses.InsertTravelExpenses(Expense(userId, new DateTime(2026, 7, 1))));
            foreach (string file in new[] { "bill.pdf", "ticket.jpg" })
                Expenses.AddTravelAttechment(new TravelAttechmentMaster { TRVLEXPID = id, FILENAME = file, CREATEDID = userId, CREATEDDATE = DateTime.Now });
            Assert.Equal(new[] { "bill.pdf", "ticket.jpg" }, Expenses.GetTravelAttechmentList(id).Select(a => a.FILENAME).OrderBy(f => f));
            // Deleting takes the expense id and removes every attachment of that expense.
            Expenses.DeleteTravelAttechment(id);
            Assert.Empty(Expenses.GetTravelAttechmentList(id));
        }
    }
}
