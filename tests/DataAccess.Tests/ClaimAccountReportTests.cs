/*
 * Checks ReportMasterDB's reports against figures the test itself writes, so each expected value
 * can be traced back to its inputs. Each test builds a fresh Scope (a plant, its employee user, an
 * outsider user of another plant, a dealer with a default address in a new city, and a part), then
 * fills a ReportMaster filter from it. The test then changes single filter fields to narrow the
 * report or to empty it. Db and Today are static, so every date is relative to the day the class
 * is first used. Being in the "SAP staging" collection, the class runs serially with the other
 * classes in that collection under xUnit.
 */
using BusinessObject;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // ReportMasterDB's claim, account, DSR, travel and scheme reports, on rows that other classes wrote.
    [Collection("SAP staging")]
    public class ClaimAccountReportTests
    {
        static readonly DateTime Today = DateTime.Today;
        static readonly ReportMasterDB Db = new ReportMasterDB();

        /// <summary>
        /// Flattens one table of a returned DataSet. Table 0 is the summary or header table; later
        /// tables hold the details of reports that return more than one.
        /// </summary>
        static DataRow[] Rows(DataSet set, int table = 0) => set.Tables[table].Rows.Cast<DataRow>().ToArray();

        static object Sql(string sql, params object[] args) => InvoiceTests.Sql(sql, args);

        // A plant with an employee user, a dealer (plain SQL) in a city of its own and a part of the plant; an outsider of another plant.
        private sealed class Scope
        {
            /// <summary>
            /// Ids of everything the scope creates. DealerCode is drawn by its initialiser before
            /// the constructor runs, so the dealer insert can use it.
            /// </summary>
            public int Plant, City, Emp, User, Outsider, Dealer, Address, PartA;
            public string DealerCode = InvoiceTests.Code();
            public Scope()
            {
                Plant = UserTests.NewPlant();
                City = GeographyTests.NewCity(GeographyTests.NewDistrict(GeographyTests.NewState(GeographyTests.NewCountry())));
                Emp = UserTests.NewEmployee(Plant);
                User = UserTests.NewUser(Emp).USER_ID;
                // A user of a different plant. It is used to show that the reports return nothing
                // outside the caller's plant.
                Outsider = UserTests.NewUser(UserTests.NewEmployee(UserTests.NewPlant())).USER_ID;
                // Plain SQL with PostgreSQL's returning clause hands back the generated id, which
                // is then cast to int.
                Dealer = (int)Sql("insert into dbo.adm_dealer (dealercode, dealername, plant_id, isactive, totalcreditlimit, utilizecreditlimit) values (@p0, 'Dealer', @p1, 'Y', 100000, 0) returning dealer_id", DealerCode, Plant);
                // The default address places the dealer in the scope's own city, so a filter on
                // that city sees this dealer and no dealer from other tests.
                Address = (int)Sql("insert into dbo.adm_dealer_address (dealer_id, pin_id, city_id, is_default) values (@p0, 1, @p1, 'Y') returning dealer_address_id", Dealer, City);
                PartA = SalesOrderTests.NewPart(Plant, 100);
            }

            /// <summary>
            /// One day (today), seen as the scope's user, with area type 6 and the scope's city as
            /// the area id.
            /// </summary>
            public ReportMaster Filter() => new ReportMaster { FROMDATE = Today, TODATE = Today, USER_ID = User, AREATYPEID = 6, AREAID = City };
        }

        /// <summary>
        /// Adds a reason with no sub-categories under a unique name, then finds its id by that name
        /// among the active reasons.
        /// </summary>
        static int Reason()
        {
            string name = GeographyTests.Unique("Reason");
            new ClaimDB().AddClaimReason(new ClaimReasonMaster { CLAIMREASONNAME = name, CLAIMCODE = "CR", ISACTIVE = "Y" }, new List<ClaimReasonSubcategoryMaster>());
            return new ClaimDB().GetAllClaimReason("Y").Single(r => r.CLAIMREASONNAME == name).CLAIMREASONID;
        }

        [Fact]
        public void ClaimReportsSumTheSubmittedClaimsInReach()
        {
            var w = new Scope();
            int partB = SalesOrderTests.NewPart(w.Plant, 10), r1 = Reason(), r2 = Reason();
            // A claim line whose claimed and received values are quantity times rate, with no
            // fresh or free quantity.
            ClaimDtlMaster Line(int part, int reason, decimal qty, decimal rcv, decimal rate) => new ClaimDtlMaster
            {
                PART_ID = part, CLAIMREASONID = reason, REJECTEDQTY = qty, FRESHQTY = 0, FOCQTY = 0, TOTALQTY = qty, RCVREJECTEDQTY = rcv, RCVFRESHQTY = 0,
                RCVFOCQTY = 0, RCVTOTALQTY = rcv, ITEMRATE = rate, ITEMVALUECLAIM = qty * rate, ITEMVALUERECIVED = rcv * rate
            };
            // Saves a claim of the scope's dealer with the given status and lines, records "sent"
            // as the approval remark, and returns the claim number.
            string Claim(int status, params ClaimDtlMaster[] lines) => new ClaimDB().insertClaim(new ClaimHdrMaster
            {
                DEALERID = w.Dealer, CLAIMSTATUSID = status, BP_REMARKS = "r", CREATEDBY = "t", CREATORID = w.User, GRRRDATE = Today, DOCDATE = Today,
                F_TOPAIDAMT = 0, F_TOAMT = 0, NOCASES = "1", WEIGHTKG = "1", INVOICEDATE = Today, INVOICEAMT = 0
            }, lines.ToList(), "sent");
            // Submitted claim: the lines are (4 claimed, 3 received at 100) and (2, 2 at 10).
            // Totals are 6 and 5; claimed value is 400+20=420 and received value is 300+20=320.
            string no = Claim(1, Line(w.PartA, r1, 4, 3, 100), Line(partB, r2, 2, 2, 10));
            // Status 0 is a draft. The later asserts show that the reports leave it out.
            string draft = Claim(0, Line(w.PartA, r1, 9, 9, 100));
            int id = (int)Sql("select claimid from dbo.claim_hdr where claimno = @p0", no);

            ReportMaster f = w.Filter();
            f.DATAFOR = 1;
            f.CLAIMNUMBER = no;
            DataRow claim = Rows(Db.GetClaimReportByFilter(f)).Single();
            // One header row with two items, carrying the totals worked out above.
            Assert.Equal(new object[] { no, 2, 6m, 5m, 420m, 320m }, new[] { claim["claimno"], claim["items"], claim["totalqty"], claim["rcvtotalqty"], claim["itemvalueclaim"], claim["itemvaluerecived"] });
            f.CLAIMNUMBER = draft;
            // The draft's number finds nothing, even though it is in the same dealer, day and
            // area.
            Assert.Empty(Rows(Db.GetClaimReportByFilter(f)));
            f.CLAIMNUMBER = no;
            f.DATAFOR = 2;
            // DATAFOR 2 lists the lines instead, each with its own claimed value: 4×100 and 2×10.
            Assert.Equal(new object[] { 400m, 20m }, Rows(Db.GetClaimReportByFilter(f)).Select(r => r["itemvalueclaim"]));
            // The shortfall per line, claimed minus received: 4−3=1 and 2−2=0.
            Assert.Equal(new[] { 1m, 0m }, Rows(Db.GetClaimDtlByClaimId(id)).Select(r => (decimal)r["totalqty"] - (decimal)r["rcvtotalqty"]));

            // Summed per dealer, then per reason of one claim; another plant's user sees none.
            f.CLAIMNUMBER = null;
            DataRow dealer = Rows(Db.GetSaleReturnClaimSummary(f)).Single();
            // A single dealer row counts one claim. The draft adds nothing to the totals.
            Assert.Equal(new object[] { w.Dealer, 1, 6m, 5m, 420m }, new[] { dealer["dealer_id"], dealer["claims"], dealer["totalqty"], dealer["rcvtotalqty"], dealer["itemvalueclaim"] });
            f.CaseTypeId = id;
            // CaseTypeId carries the claim id here. The summary gives one row per reason, with
            // diffqty as that reason's claimed minus received.
            var reasons = Rows(Db.GetRecivedRejectedWiseClaimSummary(f)).ToDictionary(r => (int)r["claimreasonid"], r => (decimal)r["diffqty"]);
            Assert.Equal((1m, 0m), (reasons[r1], reasons[r2]));
            // No area has id −1, so the report is empty.
            f.AREAID = -1;
            Assert.Empty(Rows(Db.GetSaleReturnClaimSummary(f)));
            f.AREAID = w.City;
            // The right area, but a user of another plant, so nothing is returned.
            f.USER_ID = w.Outsider;
            Assert.Empty(Rows(Db.GetSaleReturnClaimSummary(f)));
        }

        [Fact]
        public void AccountStatementOutstandingAndAgeingComeFromSapRows()
        {
            var w = new Scope();
            // The SAP customer number is the dealer code padded with four zeros. With it, the SAP
            // rows below match the scope's dealer.
            string customer = "0000" + w.DealerCode;
            AccountStatementMaster Entry(string doc, int daysAgo, decimal amount) =>
                new AccountStatementMaster { CUSTOMERNUMBER = customer, DOCUMENTNO = doc, POSTINGDATE = Today.AddDays(-daysAgo), AMOUNT = amount, NODAYS = 0, SYNCDATE = Today };
            // Entries 30, 3 and 1 days back. The last one is negative, so it counts as a credit.
            new InvoiceDB().mergeAccountStatementInfo(new List<AccountStatementMaster> { Entry("D0", 30, 100), Entry("D1", 3, 50), Entry("D2", 1, -30) });
            ReportMaster f = w.Filter();
            f.FROMDATE = Today.AddDays(-5);
            DataSet statement = Db.GetAccountStatementReportByFilter(f);
            DataRow dealer = Rows(statement).Single();
            // With FROMDATE five days back, D0 is the opening balance of 100. D1 is a debit of 50
            // and D2 a credit of 30, so closing = 100+50−30 = 120.
            Assert.Equal(new object[] { 100m, 50m, 30m, 120m }, new[] { dealer["openingbalance"], dealer["debitamount"], dealer["creditamount"], dealer["closingbalance"] });
            // The second table keeps a running balance after each entry in the period: 100+50=150,
            // then 150−30=120.
            Assert.Equal(new object[] { 150m, 120m }, Rows(statement, 1).Select(r => r["balanceamount"]));

            // Bills dated up to the day, aged at it; a later bill is left out.
            AccountOutstandingMaster Bill(string no, int age, decimal amount) =>
                new AccountOutstandingMaster { ID = 0, CUSTOMERNUMBER = customer, ACCOUNTDOCNO = no, BILLNO = no, BILLDATE = Today.AddDays(-age), AMOUNT = amount, NODAYS = 0, SYNCDATE = Today };
            // Bills aged 10, 45 and 100 days, plus B4, which is dated three days ahead.
            new InvoiceDB().InsertAccountOutstandingInfo(new List<AccountOutstandingMaster> { Bill("B1", 10, 100), Bill("B2", 45, 200), Bill("B3", 100, 300), Bill("B4", -3, 50) });
            f.FROMDATE = Today;
            DataSet outstanding = Db.GetAccountOutstandingReportByFilter(f);
            // As of today, B4 is left out: three bills totalling 100+200+300=600.
            Assert.Equal(new object[] { 3, 600m }, new[] { Rows(outstanding).Single()["bills"], Rows(outstanding).Single()["amount"] });
            // Detail rows are ordered oldest first, with the age in days as of FROMDATE.
            Assert.Equal(new object[] { 100, 45, 10 }, Rows(outstanding, 1).Select(r => r["days"]));

            // Bucket limits are 30/60/90/120/150 days, with a sixth bucket beyond them. "B" asks
            // for one row per bill.
            f.Age_1 = "30"; f.Age_2 = "60"; f.Age_3 = "90"; f.Age_4 = "120"; f.Age_5 = "150"; f.ReportType = "B";
            // Renders buckets 1 to 6 of a row as numbers, with "-" where the bucket is not a
            // decimal, such as a DBNull.
            string Buckets(DataRow r) => string.Join(",", Enumerable.Range(1, 6).Select(i => r["bucket" + i] is decimal d ? d.ToString("0") : "-"));
            // Age 100 falls in 90–120 (bucket 4), age 45 in 30–60 (bucket 2) and age 10 in bucket
            // 1, with the oldest bill first.
            Assert.Equal(new[] { "-,-,-,300,-,-", "-,200,-,-,-,-", "100,-,-,-,-,-" }, Rows(Db.GetBillWiseAgeingReportByFilter(f)).Select(Buckets));
            f.ReportType = "S";
            DataRow party = Rows(Db.GetBillWiseAgeingReportByFilter(f)).Single();
            // "S" folds the bills into one row per party with the same buckets and the total.
            Assert.Equal(("100,200,-,300,-,-", 600m), (Buckets(party), party["amount"]));
        }

        [Fact]
        public void DsrReportsCountTheVisitsOfThePlan()
        {
            var w = new Scope();
            // One planned visit at 09:00 to prospect A.
            DsrTests.Plan(w.User, w.Emp, Today, DsrTests.Visit(w.City, Today.AddHours(9), "A"));
            // One unplanned visit to B at 10:00, saved through the same helper.
            DsrTests.Save("UNPLANNED", w.User, w.Emp, Today, DsrTests.Visit(w.City, Today.AddHours(10), "B", Today.AddHours(10)));
            ReportMaster f = w.Filter();
            DataRow day = Rows(Db.GetDailyTrackingReport(f)).Single();
            // One planned, one unplanned and one visited, with the last checkout the report finds
            // at 11:00.
            Assert.Equal(new object[] { w.Emp, 1, 1, 1, Today.AddHours(11) }, new[] { day["emp_id"], day["plannedvisits"], day["unplannedvisits"], day["visited"], day["lastcheckout"] });
            f.USER_ID = w.Outsider;
            Assert.Empty(Rows(Db.GetDailyTrackingReport(f)));

            f.USER_ID = w.User;
            f.EmployeeId = w.Emp;
            DataSet dsr = Db.GetDsrReportData(f);
            // Filtered to the employee: one plan covering both visits, one of them visited. The
            // second table lists the prospects in time order.
            Assert.Equal(new object[] { 1, 2, 1 }, new[] { Rows(dsr)[0]["plans"], Rows(dsr)[0]["visits"], Rows(dsr)[0]["visited"] });
            Assert.Equal(new object[] { "A", "B" }, Rows(dsr, 1).Select(r => r["prospectname"]));
        }

        [Fact]
        public void TravelReportsListAndSumEachHead()
        {
            var w = new Scope();
            TravelExpHDRMaster e = TravelTests.Expense(w.User, Today);
            e.total_Amount = 385;
            // One entry per expense head: local travel 40, fare 200, lodging 100 plus 20 DA,
            // tiffin 15, other 10. Together that is 385, which matches total_Amount.
            e.XmltravelDetails = TravelTests.Xml(new TravelExpDetailMaster { DATE = Today, SOURCE = "A", DESTINATION = "B", FARE = 40 });
            e.XmlFareDetails = TravelTests.Xml(new TravelFareMaster { DEPDATE = Today, FROMSTATION = w.City, TOSTATION = w.City, FARE = 200 });
            e.XmllodgingDetails = TravelTests.Xml(new TravelLodgingMaster { FROMDATE = Today, CITYID = w.City, NIGHTSPENT = 1, AMOUNT = 100, DAAMOUNT = 20 });
            e.XmltiffinDetails = TravelTests.Xml(new TravelTiffinMaster { EXPDATE = Today, AMOUNT = 15 });
            e.XmlotherDetails = TravelTests.Xml(new TravelOtherMaster { DATE = Today, OTHEREXP_AMOUNT = 10 });
            string code = new TravelExpenseDB().InsertTravelExpenses(e);
            int exp = TravelTests.Id(code);
            DataSet report = Db.GetTravelReportById(exp);
            // The report returns six tables, each holding exactly one row for this expense.
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, report.Tables.Cast<DataTable>().Select(t => t.Rows.Count));
            // The report shows the employee by name. Looking the name back up proves it is the
            // scope's employee.
            Assert.Equal(new object[] { code, w.Emp }, new[] { Rows(report)[0]["travelexpcode"], Sql("select emp_id from dbo.cm_emp where empname = @p0", Rows(report)[0]["empname"]) });

            DataSet common = Db.GetTravelCommanReportById(exp);
            DataRow sums = Rows(common).Single();
            // Per-head sums, where lodging adds its DA (100+20=120), and the grand total 385.
            Assert.Equal(new object[] { 40m, 200m, 120m, 15m, 10m, 385m }, new[] { "localtravel", "fare", "lodging", "tiffin", "other", "totalexpense" }.Select(c => sums[c]));
            // The second table holds five rows for this expense.
            Assert.Equal(5, Rows(common, 1).Length);
        }

        [Fact]
        public void SchemeReportsSumDiscountAndPriceSupportOnPlacedOrders()
        {
            var w = new Scope();
            // A volume scheme for the dealer and PartA: from 5 units on, 10% off, valid from
            // yesterday for 30 days.
            new SchemeApplicatorDB().AddSchemeApplicator(
                new SchemeHDRMaster { SCHEME_ID = 0, SCHEMENAME = GeographyTests.Unique("Volume"), SCHEMESTATUS = 1, APPLY_ON_ID = 1, FROM_DATE = Today.AddDays(-1), TO_DATE = Today.AddDays(30), ISACTIVE = "Y", CREATEDBY = "t", CREATEDON = DateTime.Now, MODIFYON = DateTime.Now },
                new List<SchemePartyDetailMaster> { new SchemePartyDetailMaster { DEALERID = w.Dealer, CREATEDON = DateTime.Now } },
                new List<SchemeItemDetailMaster> { new SchemeItemDetailMaster { ITEM_ID = w.PartA, CREATEDON = DateTime.Now } },
                new List<SchemeSlabDetailMaster> { new SchemeSlabDetailMaster { SCHEME_ID = 0, MIN_QTY = 5, MIN_ITEM = 1, X_FACTOR = "%", DISCOUNT_RATE_OR_QTY = 10, CREATEDON = DateTime.Now } },
                new List<SchemeItemGroupMaster>(), new List<SchemePartyGroupMaster>(), "INSERT", w.User, "");
            var order = new SalesOrderMaster
            {
                PO_TYPE_ID = 1, PO_DATE = Today, DEALER_ADDRESS_ID = w.Address, PROSPECT_TYPE_ID = 1, PO_STATUS = 2,
                FROM_ID = w.Dealer, TO_ID = w.Plant, CREATED_ID = w.User, CREATED_DATE = DateTime.Now, CREATED_BY = "t"
            };
            // An order of 6 units, which meets the slab's minimum of 5. ApplySchemeOnPO then
            // applies the scheme to it.
            new SalesOrderDB().insertSalesOrder(order, new List<SalesOrderDetailMaster> { new SalesOrderDetailMaster { PO_DTL_ID = 0, PART_ID = w.PartA, PART_QTY = 6 } });
            new SalesOrderDB().ApplySchemeOnPO(w.Dealer.ToString(), "", "", "Y", order.PO_HDR_ID);
            PartMaster part = new ItemDB().GetByItemId(w.PartA);
            // A price support of 5 per unit on the part, valid from yesterday to five days ahead.
            part.DISCOUNTAMOUNT = 5;
            part.FROM_DATE = Today.AddDays(-1);
            part.TO_DATE = Today.AddDays(5);
            part.CREATEDBY = "t";
            new ItemDB().UpdateItem(part);

            // Area type 1 takes a part id as its area.
            var f = new ReportMaster { FROMDATE = Today, TODATE = Today, USER_ID = w.User, AREATYPEID = 1, AREAID = w.PartA };
            DataRow scheme = Rows(Db.GetVolumeSchemeReportData(f)).Single();
            // One order of 6 units at 10%, giving a discount of 60, which is 10% of 6×100 at the
            // 100 passed to NewPart.
            Assert.Equal(new object[] { 1, 6m, 10m, 60m }, new[] { scheme["orders"], scheme["qty"], scheme["discountper"], scheme["discountamt"] });
            DataRow support = Rows(Db.GetSchemePriceListReportData(f)).Single();
            // Support of 5 per unit over 6 units gives 30.
            Assert.Equal(new object[] { 5m, 6m, 30m }, new[] { support["price_suport"], support["qty"], support["supportamount"] });
            // Three days back there are no orders, so both reports are empty.
            f.FROMDATE = f.TODATE = Today.AddDays(-3);
            Assert.Empty(Rows(Db.GetVolumeSchemeReportData(f)));
            Assert.Empty(Rows(Db.GetSchemePriceListReportData(f)));
        }
    }
}
