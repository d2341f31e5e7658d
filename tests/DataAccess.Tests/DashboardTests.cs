/*
 * Drives the sale reports of SaleReportDB and the dashboards of DashboardDB over a World that each
 * test builds afresh: a new plant, two dealers in cities of different states, a user whose areas
 * are those two cities, and two parts of one new segment. WithSales adds placed and draft orders,
 * an invoice and a target. BilledOrder instead ties an invoice to an order through its web
 * reference. Tests read the returned DataSets through Rows and Values and compare the columns with
 * sums worked by hand from the quantities and prices set here. The xUnit collection keeps these
 * tests from running in parallel with other tests of the same collection.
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
    // Sale reports and dashboards, called as the DMS web site and its app call them, over orders, invoices, targets,
    // DA rows, complaints, attendance and DSR plans made through the library. Invoices go through the SAP staging moves.
    [Collection("SAP staging")]
    public class DashboardTests
    {
        /// <summary>
        /// Captured once for the class, so every order, invoice and filter in a run uses the same
        /// day.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;
        /// <summary>
        /// The financial year starts in April: from April on it is the current calendar year, and
        /// before April it is the previous one.
        /// </summary>
        static readonly int FyStart = Today.Month >= 4 ? Today.Year : Today.Year - 1;
        /// <summary>
        /// Written as the start year, a dash and the last two digits of the next year, padded to
        /// two digits, so a start year ending in 99 gives a suffix of 00. Part stores it as
        /// npd_year, and GetNPD is queried with it.
        /// </summary>
        static readonly string Fy = $"{FyStart}-{(FyStart + 1) % 100:D2}";

        // A plant with dealer A and dealer B in cities of two states, a user of the plant whose areas are both
        // cities, and two parts of one segment that are new products of this financial year.
        sealed class World
        {
            public int Plant, User, PartA, PartB, Segment;
            public string PlantCode, CodeA, CodeB;
            /// <summary>
            /// Field initializers run before the constructor body, so both cities exist by the time
            /// the constructor syncs the dealers into them.
            /// </summary>
            public DealerTests.Place PlaceA = DealerTests.NewCity(), PlaceB = DealerTests.NewCity();
            public DealerMaster A, B;
            public World()
            {
                // The order of steps matters: the plant code must exist before Sync, the cities
                // before the user's areas, and the segment before Part, which reads it.
                Plant = DealerTests.NewPlant(out PlantCode);
                A = DealerTests.Sync(PlantCode, PlaceA);
                B = DealerTests.Sync(PlantCode, PlaceB);
                User = DealerTests.NewUser(Plant, PlaceA.City, PlaceB.City);
                Segment = MasterTests.NewSegment();
                // The MRPs of 100 for part A and 50 for part B are the prices behind every order
                // value in these tests; for example, 3 of A gives 300.
                PartA = Part(100, out CodeA);
                PartB = Part(50, out CodeB);
            }

            /// <summary>
            /// Inserts the part directly with the plant, the segment, this financial year and a
            /// current stock of 7, and the returning clause gives Sql the new part_id. The code is
            /// M followed by an InvoiceTests code and also serves as the SAP part number, so SAP
            /// invoice lines name the part by it.
            /// </summary>
            int Part(decimal mrp, out string code)
            {
                code = "M" + InvoiceTests.Code();
                return DealerTests.Sql("insert into dbo.pa_part (partfamily_id, plant_id, partnumber, sap_partnumber, partdescription, isactive, createddate, mrp, moq, segmentid, npd_year, currentstock) " +
                    "values (1, @p0, @p1, @p1, 'Part', 'Y', now(), @p2, 1, @p3, @p4, 7) returning part_id", Plant, code, mrp, Segment, Fy);
            }

            /// <summary>
            /// Places one order from dealer D to the plant, dated today, at the dealer's default
            /// address. Pairs with a zero quantity are dropped, so the default partB and qtyB give
            /// a one-line order. The tests use status 2 for placed orders and 1 for drafts.
            /// BilledOrder uses the returned string as the invoice's web reference.
            /// </summary>
            public string Order(DealerMaster d, int status, int part, int qty, int partB = 0, int qtyB = 0) =>
                new SalesOrderDB().insertSalesOrder(new SalesOrderMaster
                {
                    PO_TYPE_ID = 1, PO_DATE = Today, PROSPECT_TYPE_ID = 1, PO_STATUS = status, FROM_ID = d.DEALER_ID, TO_ID = Plant, CREATED_ID = User,
                    CREATED_DATE = DateTime.Now, CREATED_BY = "test",
                    DEALER_ADDRESS_ID = DealerTests.Sql("select dealer_address_id from dbo.adm_dealer_address where dealer_id = @p0 and is_default = 'Y'", d.DEALER_ID)
                }, new[] { (part, qty), (partB, qtyB) }.Where(l => l.Item2 > 0).Select(l => new SalesOrderDetailMaster { PO_DTL_ID = 0, PART_ID = l.Item1, PART_QTY = l.Item2 }).ToList());

            // Placed orders A: 3 of part A, B: 2 of part B, a draft of A; an invoice to A of 2 of part A at 90; A's target 1000.
            public World WithSales()
            {
                // A's placed order is 3 × 100 = 300 and B's is 2 × 50 = 100, so placed orders
                // total 400 over 5 pieces. The draft is 1 × 50 = 50.
                Order(A, 2, PartA, 3);
                Order(A, 1, PartB, 1);
                Order(B, 2, PartB, 2);
                // This invoice has no web reference, so it counts as a sale but bills no order:
                // A's billed quantity stays 0, while its sale is 2 × 90 = 180.
                new InvoiceDB().insertInvoice(new List<SAPInvoiceDetailMaster> { InvoiceTests.Line(A.DEALERCODE, "INV" + InvoiceTests.Code(), Today, CodeA, 2, 90) }, DateTime.Now);
                // Runs the staging move right after the insert, the same pair of calls BilledOrder
                // makes.
                new CollectionDB().InsertStgtoDmsINVOICE();
                // The target is saved for the current year and month, with the month written by
                // its full name in the current culture. Against the sale of 180 it gives an
                // achievement of 18 percent.
                new DealerDB().AddDealerTarget(new List<DealerTargetMaster> { new DealerTargetMaster { DEALERID = A.DEALER_ID, YEAR = Today.Year, MONTH = Today.ToString("MMMM"),
                    MONTHLYTARGET = 1000m, SAP_MONTHLYTARGET = 0m, CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" } });
                return this;
            }

            /// <summary>
            /// A one-day filter on today for the world's user. Area ids are passed as a string, and
            /// a null area type, area or segment leaves that filter off.
            /// </summary>
            public DashboardMaster Filter(int? areaType = null, int? area = null, int? segment = null) =>
                new DashboardMaster { USER_ID = User, FROMDATE = Today, TODATE = Today, UserAreaTypeId = areaType, UserAreaIds = area?.ToString(), SEGMENT_ID = segment };
        }

        /// <summary>
        /// Turns one table of a result set into an array so tests can apply Single, OrderBy and
        /// Select to its rows.
        /// </summary>
        static DataRow[] Rows(DataSet ds, int table = 0) => ds.Tables[table].Rows.Cast<DataRow>().ToArray();

        /// <summary>
        /// Picks the named columns in the given order. Expected values must match the column types
        /// exactly, such as 3m for a numeric sum and 2 for an integer count.
        /// </summary>
        static object[] Values(DataRow row, params string[] columns) => columns.Select(c => row[c]).ToArray();

        [Fact]
        public void SaleReportsSumTheOrdersInvoicesAndTargetsOfTheUsersAreas()
        {
            var w = new World().WithSales();
            var r = new SaleReportDB();
            // With no area filter, both dealers' placed orders are listed and A's draft is left
            // out, so A shows 3 ordered, 0 billed, 3 pending and a value of 300.
            DataRow[] lines = Rows(r.GetSaleReportData(Today, Today, w.User, null, null, ""));
            Assert.Equal(new[] { new object[] { w.A.DEALERCODE, 3m, 0m, 3m, 300m }, new object[] { w.B.DEALERCODE, 2m, 0m, 2m, 100m } },
                lines.Select(l => Values(l, "DEALERCODE", "ORDERQTY", "BILLEDQTY", "PENDINGQTY", "VALUE")));
            // Area type 6 takes city ids. B's city alone leaves only B, and a comma list of both
            // cities keeps both rows.
            Assert.Equal(w.B.DEALERCODE, Rows(r.GetSaleReportData(Today, Today, w.User, 6, w.PlaceB.City.ToString(), "")).Single()["DEALERCODE"]);
            Assert.Equal(2, Rows(r.GetSaleReportData(Today, Today, w.User, 6, $"{w.PlaceA.City},{w.PlaceB.City}", "")).Length);

            DataRow[] orderVsSale = Rows(r.GetOrderVsSale(Today, Today, w.User, null, null, ""));
            // Orders and sales are summed per dealer independently: A ordered 3 worth 300 and
            // bought 2 at 90 for 180, while B has orders but no sale.
            Assert.Equal(new[] { new object[] { w.A.DEALER_ID, 3m, 300m, 2m, 180m }, new object[] { w.B.DEALER_ID, 2m, 100m, 0m, 0m } },
                orderVsSale.OrderBy(x => x["DEALER_ID"]).Select(x => Values(x, "DEALER_ID", "ORDERQTY", "ORDERVALUE", "SALEQTY", "SALEVALUE")));
            // Area type 3 takes state ids, and A's state keeps only A.
            Assert.Equal(w.A.DEALER_ID, Rows(r.GetOrderVsSale(Today, Today, w.User, 3, w.PlaceA.State.ToString(), "")).Single()["DEALER_ID"]);
            // A range that starts tomorrow with no end date finds nothing from today.
            Assert.Empty(Rows(r.GetOrderVsSale(Today.AddDays(1), null, w.User, null, null, "")));
            // A user whose only area is A's city sees A; B's own user sees B; a user of another plant sees none.
            Assert.Equal(w.A.DEALER_ID, Rows(r.GetOrderVsSale(Today, Today, DealerTests.NewUser(w.Plant, w.PlaceA.City), null, null, "")).Single()["DEALER_ID"]);
            Assert.Equal(w.B.DEALER_ID, Rows(r.GetOrderVsSale(Today, Today, InvoiceTests.NewUser(w.B.DEALER_ID), null, null, "")).Single()["DEALER_ID"]);
            Assert.Empty(Rows(r.GetOrderVsSale(Today, Today, DealerTests.NewUser(DealerTests.NewPlant(out _), w.PlaceA.City), null, null, "")));

            // Achievement percent is sale divided by target, times 100: 180 / 1000 × 100 = 18.
            // Only A has a target, so there is one row.
            Assert.Equal(new object[] { w.A.DEALER_ID, 1000m, 180m, 18m }, Values(Rows(r.GetTgtVsAch(Today, Today, w.User, null, null, "")).Single(), "DEALER_ID", "TARGET", "ACHIEVEMENT", "ACHIEVEMENTPER"));
            // Only part A was invoiced, to one dealer, giving a single row of 2 pieces worth 180.
            Assert.Equal(new object[] { w.PartA, 2m, 180m, 1 }, Values(Rows(r.GetProductWiseSale(Today, Today, w.User, null, null, "")).Single(), "PART_ID", "SALEQTY", "SALEVALUE", "DEALERS"));
            // The register shows the invoice line itself: quantity 2, unit price 90 and total 2 ×
            // 90.
            Assert.Equal(new object[] { w.A.DEALERCODE, w.CodeA, 2, 90m, 180m }, Values(Rows(r.GetSaleRegister(Today, Today, w.User, null, null, "")).Single(), "DEALERCODE", "PARTNUMBER", "TOTALQUANTITY", "UNITPRICE", "TOTAL"));
            // Both parts are new products of this financial year, so part B is listed with zeros
            // even though it has no sale.
            Assert.Equal(new[] { new object[] { w.PartA, 2m, 180m }, new object[] { w.PartB, 0m, 0m } },
                Rows(r.GetNPD(w.User, Fy)).OrderBy(x => x["PART_ID"]).Select(x => Values(x, "PART_ID", "SALEQTY", "SALEVALUE")));
        }

        // A's placed order of 5 of part A and 2 of part B, billed by SAP 3 and 2 against its number, the invoice sent SENDS times.
        static void BilledOrder(World w, int sends)
        {
            // A single two-line order: 5 of A worth 500 and 2 of B worth 100.
            string no = w.Order(w.A, 2, w.PartA, 5, w.PartB, 2);
            // The invoice number is made once, outside the loop, so every send repeats the same
            // invoice.
            string invoice = "INV" + InvoiceTests.Code();
            for (int i = 0; i < sends; i++)
            {
                // Setting WebRefNumber to the order number is what ties these lines (3 of A at 90
                // and 2 of B at 40) to the order.
                var lines = new List<SAPInvoiceDetailMaster> { InvoiceTests.Line(w.A.DEALERCODE, invoice, Today, w.CodeA, 3, 90), InvoiceTests.Line(w.A.DEALERCODE, invoice, Today, w.CodeB, 2, 40) };
                lines.ForEach(l => l.WebRefNumber = no);
                new InvoiceDB().insertInvoice(lines, DateTime.Now);
                // Each send is staged and moved before the next one starts.
                new CollectionDB().InsertStgtoDmsINVOICE();
            }
        }

        [Fact]
        public void InvoiceAgainstAnOrderShowsBilledAndPending()
        {
            var w = new World();
            BilledOrder(w, 1);
            // Billed quantities come from the referenced invoice: A has 5 ordered, 3 billed and 2
            // pending, while B is fully billed.
            Assert.Equal(new[] { new object[] { w.CodeA, 5m, 3m, 2m }, new object[] { w.CodeB, 2m, 2m, 0m } },
                Rows(new SaleReportDB().GetSaleReportData(Today, Today, w.User, null, null, "")).Select(l => Values(l, "PARTNUMBER", "ORDERQTY", "BILLEDQTY", "PENDINGQTY")));
            // Part A still has a pending quantity on this order and part B has none, so only the
            // lookup for A finds the order.
            Assert.Single(new SalesOrderDB().GetOrdersOfPendingQty(w.A.DEALER_ID, 1, w.PartA));
            Assert.Empty(new SalesOrderDB().GetOrdersOfPendingQty(w.A.DEALER_ID, 1, w.PartB));
        }

        [Fact]
        public void ResentInvoiceChangesNoSum()
        {
            var w = new World();
            BilledOrder(w, 2);
            // The same invoice sent twice still counts once: ordered 5 + 2 = 7, and sold 3 + 2 = 5
            // worth 3 × 90 + 2 × 40 = 350.
            Assert.Equal(new object[] { 7m, 5m, 350m }, Values(Rows(new SaleReportDB().GetOrderVsSale(Today, Today, w.User, null, null, "")).Single(), "ORDERQTY", "SALEQTY", "SALEVALUE"));
            // The billed quantities stay at 3 and 2 instead of doubling.
            Assert.Equal(new object[] { 3m, 2m }, Rows(new SaleReportDB().GetSaleReportData(Today, Today, w.User, null, null, "")).Select(l => l["BILLEDQTY"]).ToArray());
        }

        [Fact]
        public void PendingDaAndStockPriceListAreThoseOfTheUsersDealersAndPlant()
        {
            var w = new World();
            // Builds a DA row for dealer D with 5 allocated pieces of part A at 90, using the same
            // number for invoice and DIN. The customer number carries the same 0000 prefix that
            // Sync gives SAP codes.
            SAP_DAInfoMaster Da(DealerMaster d, string din, decimal pending) => new SAP_DAInfoMaster
                { CustomerNumber = "0000" + d.DEALERCODE, MaterialNumber = w.CodeA, InvoiceNumber = din, DinNumber = din, AllocQuantity = 5, DinPendingQty = pending, DealerPrice = 90, SyncDate = DateTime.Now };
            new InvoiceDB().insertDAInfo(Da(w.A, "DIN" + InvoiceTests.Code(), 3));
            new InvoiceDB().insertDAInfo(Da(w.B, "DIN" + InvoiceTests.Code(), 0));
            var r = new SaleReportDB();
            // Only A has a pending quantity, worth 3 × 90 = 270. B's row has nothing pending and
            // is left out, so filtering to B's city returns nothing.
            Assert.Equal(new object[] { w.A.DEALERCODE, 5m, 3m, 270m }, Values(Rows(r.GetPendingDa(Today, Today, w.User, null, null, "")).Single(), "DEALERCODE", "ALLOCQUANTITY", "DINPENDINGQTY", "PENDINGVALUE"));
            Assert.Empty(Rows(r.GetPendingDa(Today, Today, w.User, 6, w.PlaceB.City.ToString(), "")));
            // Lists each part of the user's plant with the stock of 7 set by Part; here the net
            // price equals the MRP.
            Assert.Equal(new[] { new object[] { w.PartA, 7m, 100m }, new object[] { w.PartB, 7m, 50m } },
                Rows(r.GetStockPricList(w.User)).OrderBy(x => x["PART_ID"]).Select(x => Values(x, "PART_ID", "CURRENTSTOCK", "NETPRICE")));
        }

        [Fact]
        public void CommonBudgetAndSalesDashboardsSumTheOrdersAndSales()
        {
            var w = new World().WithSales();
            var db = new DashboardDB();
            // Table 0 holds the totals and table 1 holds the monthly series.
            DataSet common = db.GetCommonDashboardData(w.Filter());
            // Only placed orders are counted: two orders worth 300 + 100 = 400, next to one
            // invoice of 180, A's target and no complaints.
            Assert.Equal(new object[] { 2, 400m, 1, 180m, 1000m, 0 }, Values(Rows(common).Single(), "TOTALORDERS", "ORDERVALUE", "TOTALINVOICES", "SALEVALUE", "TARGET", "PENDINGCOMPLAINTS"));
            Assert.Equal(new object[] { Today.ToString("yyyy-MM"), 400m, 180m }, Values(Rows(common, 1).Single(), "MONTH", "ORDERVALUE", "SALEVALUE"));
            // A's city together with the world's segment leaves A's order of 300. A segment
            // without parts leaves no orders but still returns one row.
            Assert.Equal(new object[] { 1, 300m }, Values(Rows(db.GetCommonDashboardData(w.Filter(6, w.PlaceA.City, w.Segment))).Single(), "TOTALORDERS", "ORDERVALUE"));
            Assert.Equal(0, Rows(db.GetCommonDashboardData(w.Filter(segment: MasterTests.NewSegment()))).Single()["TOTALORDERS"]);

            // Per segment, the ordered pieces are 3 + 2 = 5 in all, or 3 with A's state alone.
            Assert.Equal(new object[] { w.Segment, 5m, 400m, 180m }, Values(Rows(db.GetBudgetDashboardData(w.Filter(), 1)).Single(), "SEGMENT_ID", "ORDERQTY", "ORDERVALUE", "SALEVALUE"));
            Assert.Equal(new object[] { w.Segment, 3m }, Values(Rows(db.GetBudgetDashboardData(w.Filter(3, w.PlaceA.State, w.Segment), 1)).Single(), "SEGMENT_ID", "ORDERQTY"));

            DataSet sales = db.GetSalesDashboardData(w.Filter(), 1);
            // Table 0 groups every order by status, drafts included: the status 1 draft worth 50
            // and the two status 2 orders worth 400. Table 1 gives order and sale value per
            // dealer.
            Assert.Equal(new[] { new object[] { 1, 1, 50m }, new object[] { 2, 2, 400m } }, Rows(sales).Select(x => Values(x, "PO_STATUS", "ORDERCOUNT", "ORDERVALUE")));
            Assert.Equal(new[] { new object[] { w.A.DEALER_ID, 300m, 180m }, new object[] { w.B.DEALER_ID, 100m, 0m } },
                Rows(sales, 1).OrderBy(x => x["DEALER_ID"]).Select(x => Values(x, "DEALER_ID", "ORDERVALUE", "SALEVALUE")));
        }

        [Fact]
        public void ComplaintTrendCountsTheComplaintsOfTheUsersAreasByMonth()
        {
            var w = new World();
            // A complaint type and a case type of the plant, shared by every complaint raised in
            // this test.
            int ctype = ComplaintTests.NewComplaintType(), caseType = ComplaintTests.NewCaseType(ctype, w.Plant);
            // Raises one complaint from dealer D for one piece of part A, in the given city.
            void Raise(DealerMaster d, int city) => new CaseTypeMasterDB().AddComplaint("INSERT", new Complaint_HDRMaster { COMPLAINTDATE = DateTime.Now, CITYID = city,
                PROSPECTTYPE_ID = 1, DEALERID = d.DEALER_ID, CTYPEID = ctype, CASETYPEID = caseType, INVOICEID = 0, COMPLAINTREMARK = "Broken", CREATEDBY = "t", CREATEDDATE = DateTime.Now },
                new List<Complaint_DTLMaster> { new Complaint_DTLMaster { PARTID = w.PartA, RATING = 2, QUALITYRATING = 1, INVOICEID = 0, CLAIM_QTY = 1, CLAIM_VALUE = 10m, REMARKS = "cracked", CREATEDBY = "t", CREATEDDATE = DateTime.Now } }, w.User, 0, null, null);
            Raise(w.A, w.PlaceA.City);
            Raise(w.A, w.PlaceA.City);
            Raise(w.B, w.PlaceB.City);
            var db = new DashboardDB();
            // There are two complaints from A and one from B, all made this month and none
            // decided, so the totals are 3 in all and 3 pending.
            Assert.Equal(new object[] { Today.ToString("yyyy-MM"), 3, 3, 0, 0 }, Values(Rows(db.GetComplaintDashboardData(w.Filter())).Single(), "MONTH", "TOTAL", "PENDING", "APPROVED", "REJECTED"));
            // Filtering to B's city leaves B's single complaint, and the common dashboard counts
            // the same 3 as pending complaints.
            Assert.Equal(1, Rows(db.GetComplaintDashboardData(w.Filter(6, w.PlaceB.City))).Single()["TOTAL"]);
            Assert.Equal(3, Rows(db.GetCommonDashboardData(w.Filter())).Single()["PENDINGCOMPLAINTS"]);
        }

        [Fact]
        public void AppDashboardShowsTodaysAttendanceVisitsAndTheMonthsOrders()
        {
            var w = new World();
            w.Order(w.A, 2, w.PartA, 3);
            var db = new DashboardDB();
            // Table 0 of the app dashboard returns this check-in address.
            db.MarkAttandance(new AttendanceMaster { USERID = w.User, CHECKINTIME = DateTime.Now, CHECKINADDRESS = "Gate 1", CREATEDBY = "t", CREATEDDATE = DateTime.Now });
            // The DSR calls need the user's employee id. NewUser always gives the user an
            // employee, so Value is set.
            int emp = new UserDB().GetByUserId(w.User).EMP_ID.Value;
            // One planned visit and one unplanned visit saved with a visit time; table 1 counts
            // them as 2 planned and 1 visited.
            DsrTests.Plan(w.User, emp, Today, DsrTests.Visit(w.PlaceA.City, Today.AddHours(9), "Shop A"));
            DsrTests.Save("UNPLANNED", w.User, emp, Today, DsrTests.Visit(w.PlaceA.City, Today.AddHours(10), "Shop B", Today.AddHours(10)));
            DataSet ds = db.GetDashboardDetailApi(w.User);
            Assert.Equal("Gate 1", Rows(ds).Single()["CHECKINADDRESS"]);
            Assert.Equal(new object[] { 2, 1 }, Values(Rows(ds, 1).Single(), "PLANNED", "VISITED"));
            // Table 2 counts the month's orders: the one placed order, worth 3 × 100.
            Assert.Equal(new object[] { 1, 300m }, Values(Rows(ds, 2).Single(), "ORDERCOUNT", "ORDERVALUE"));
        }
    }
}
