/*
 * Exercises ReportMasterDB's complaint and order reports against rows the data-access classes
 * themselves write, reading each result DataSet by column name. The complaint tests build a
 * ComplaintTests.Setup, raise complaints backdated by a number of days, and approve or reject them
 * through AddComplaint before querying. The order test builds a SalesOrderTests.World, places
 * orders, and inserts invoice lines tied to the placed order's number. It then moves those lines
 * with CollectionDB and checks ordered, dispatched and pending quantities. Each test creates its
 * own plant, case type or world, so its filters scope the counts to rows it made.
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
    // ReportMasterDB's complaint and order reports, on complaints raised and approved through CaseTypeMasterDB and
    // orders placed through SalesOrderDB and dispatched by invoices moved in from SAP staging (hence the collection).
    [Collection("SAP staging")]
    public class ComplaintOrderReportTests
    {
        /// <summary>
        /// One shared instance serves every report call; each call takes its own ReportMaster
        /// filter.
        /// </summary>
        static readonly ReportMasterDB Reports = new ReportMasterDB();

        /// <summary>
        /// Turns one table of a report DataSet into a list so assertions can use LINQ; the print
        /// data set also uses tables 1 and 2.
        /// </summary>
        static List<DataRow> Rows(DataSet ds, int table = 0) => ds.Tables[table].Rows.Cast<DataRow>().ToList();

        /// <summary>
        /// AddComplaint returns the complaint code, so the id is looked up by that code; the
        /// backdated date drives the hit/miss and date-range results.
        /// </summary>
        static int Raise(ComplaintTests.Setup s, int daysAgo)
        {
            Complaint_HDRMaster h = s.Header("WEB");
            h.COMPLAINTDATE = DateTime.Today.AddDays(-daysAgo);
            string code = new CaseTypeMasterDB().AddComplaint("INSERT", h, new List<Complaint_DTLMaster> { s.Line("a.jpg") }, s.Raiser, 0, null, null);
            return ComplaintTests.Sql($"select complaintid from complaint_hdr where complaintcode = '{code}'");
        }

        /// <summary>
        /// Each user in turn approves or rejects with value 100, and the header is reread before
        /// each step. The last argument is 1 only for APPROVE.
        /// </summary>
        static void Decide(int id, string action, params int[] users)
        {
            var db = new CaseTypeMasterDB();
            foreach (int user in users)
                db.AddComplaint(action, db.GetComplaintHDRMasterByComplaintId(id), new List<Complaint_DTLMaster>(), user, 100m, action, action == "APPROVE" ? 1 : 0);
        }

        [Fact]
        public void ComplaintDashboardsCountStatusesHitsAndMisses()
        {
            var s = new ComplaintTests.Setup();
            // hit is raised today and fully approved, late is raised 10 days back and fully
            // approved, and open is raised 10 days back and left pending. fresh is raised today
            // and left pending, and rejected is raised today and rejected by the first approver.
            int hit = Raise(s, 0), late = Raise(s, 10), open = Raise(s, 10), fresh = Raise(s, 0), rejected = Raise(s, 0);
            Decide(hit, "APPROVE", s.Approver1, s.Approver2);
            Decide(late, "APPROVE", s.Approver1, s.Approver2);
            Decide(rejected, "REJECT", s.Approver1);
            var f = new ReportMaster { USER_ID = s.Approver1, CaseTypeId = s.CaseTypeId };

            // Approval days 7: approved the same day is a hit; approved after 10 days or pending 10 days is a miss.
            DataRow summary = Rows(Reports.GetHitandMissSummaryReportByFilter(f)).Single();
            // total 5, hit 1 (hit), miss 2 (late, open) and pending 1 (fresh, still inside 7
            // days); the rejected complaint falls in none of the three, and 7 is NewCaseType's
            // default.
            Assert.Equal((5, 1, 2, 1, 7), ((int)summary["total"], (int)summary["hit"], (int)summary["miss"], (int)summary["pending"], (int)summary["approvaldays"]));
            // Only complaints classed HIT or MISS are listed, in the order asserted, with
            // daystaken 10, 10 and 0.
            Assert.Equal(new[] { (late, "MISS", 10), (open, "MISS", 10), (hit, "HIT", 0) },
                Rows(Reports.GetComplaintHitAndMissDetailReportByFilter(f)).Select(r => ((int)r["complaintid"], (string)r["hitormiss"], (int)r["daystaken"])));

            // claimvalue 750 is five complaints of one 150 line each, and approvevalue 200 is the
            // two fully approved ones at 100 each; pending 2 counts open and fresh.
            DataRow byCase = Rows(Reports.GetCustomerComplaintReportByFilter(f)).Single();
            Assert.Equal((5, 2, 2, 1, 750m, 200m), ((int)byCase["total"], (int)byCase["pending"], (int)byCase["approved"], (int)byCase["rejected"], (decimal)byCase["claimvalue"], (decimal)byCase["approvevalue"]));
            Assert.Equal(new[] { ("Pending", 2), ("Approved", 2), ("Rejected", 1) },
                Rows(Reports.GetComplaintStatusSummaryReportByFilter(f)).Select(r => ((string)r["statusname"], (int)r["total"])));
            // One row, because Setup maps the case type to a single zone.
            DataRow byZone = Rows(Reports.GetComplaintStatusCaseZoneReportByFilter(f)).Single();
            Assert.StartsWith("Zone", (string)byZone["zonename"]);
            Assert.Equal((5, 2), ((int)byZone["total"], (int)byZone["approved"]));

            // Dates, areas (6: cities) and the user's plant narrow them.
            Assert.Equal(3, (int)Rows(Reports.GetHitandMissSummaryReportByFilter(new ReportMaster { USER_ID = s.Approver1, CaseTypeId = s.CaseTypeId, FROMDATE = DateTime.Today.AddDays(-5), TODATE = DateTime.Today })).Single()["total"]);
            Assert.Equal(5, (int)Rows(Reports.GetCustomerComplaintReportByFilter(new ReportMaster { USER_ID = s.Approver1, CaseTypeId = s.CaseTypeId, AREATYPEID = 6, AREAID = s.CityId })).Single()["total"]);
            // CityId + 1 is a city none of these complaints used, so no group row is returned at
            // all.
            Assert.Empty(Rows(Reports.GetCustomerComplaintReportByFilter(new ReportMaster { USER_ID = s.Approver1, CaseTypeId = s.CaseTypeId, AREATYPEID = 6, AREAID = s.CityId + 1 })));
            // A user of a new plant sees no complaints; summing totals gives 0 whether the report
            // returns zero rows or zero counts.
            Assert.Equal(0, Rows(Reports.GetComplaintStatusSummaryReportByFilter(new ReportMaster { USER_ID = ComplaintTests.NewUser(ComplaintTests.NewPlant(), out _), CaseTypeId = s.CaseTypeId })).Sum(r => (int)r["total"]));
        }

        [Fact]
        public void ComplaintListsAndPrintShowTheUsersComplaintsLinesAndSteps()
        {
            var s = new ComplaintTests.Setup();
            // first is dated yesterday and approved by Approver1 only, so it waits on Approver2;
            // second is dated today and waits on Approver1.
            int first = Raise(s, 1), second = Raise(s, 0);
            Decide(first, "APPROVE", s.Approver1);
            List<int> Ids(DataSet ds) => Rows(ds).Select(r => (int)r["complaintid"]).ToList();

            // The app's list: the user's own step (pending now, approved) and the complaint's final status.
            Assert.Equal(new[] { first }, Ids(Reports.GetComplaintListByFilter(new ReportMaster { USER_ID = s.Approver1, ACTION = "APPROVED" })));
            Assert.Equal(new[] { second }, Ids(Reports.GetComplaintListByFilter(new ReportMaster { USER_ID = s.Approver1, ACTION = "PENDING" })));
            // Both are still pending overall, newest first.
            Assert.Equal(new[] { second, first }, Ids(Reports.GetComplaintListByFilter(new ReportMaster { USER_ID = s.Approver2, FINALSTATUS = "Pending", USERTYPEID = 1 })));
            // Neither complaint has reached final status 2, the status a fully approved complaint
            // gets.
            Assert.Empty(Ids(Reports.GetComplaintListByFilter(new ReportMaster { USER_ID = s.Approver2, FINALSTATUS = "2" })));
            // TODATE of yesterday keeps only first.
            Assert.Equal(new[] { first }, Ids(Reports.GetComplaintListByFilter(new ReportMaster { USER_ID = s.Raiser, TODATE = DateTime.Today.AddDays(-1) })));

            // The common report: complaints of a customer, their lines (2) or their approval steps (3).
            var f = new ReportMaster { USER_ID = s.Raiser, CUSTOMERID = s.DealerId, USERTYPEID = 1, COMPLAINTTYPEID = s.CtypeId, REPORTNUMBER = "1" };
            // The last row is the one expected to be first, the older complaint.
            DataRow row = Rows(Reports.GetReportByFilter(f)).Last();
            // One line of 150, and still Pending because only one of two approvers has acted.
            Assert.Equal((first, "Dealer", 150m, "Pending"), ((int)row["complaintid"], (string)row["customername"], (decimal)row["claimvalue"], (string)row["statusname"]));
            f.REPORTNUMBER = "2";
            // One P1 line per complaint, two complaints.
            Assert.Equal(new[] { "P1", "P1" }, Rows(Reports.GetReportByFilter(f)).Select(r => (string)r["partnumber"]));
            f.REPORTNUMBER = "3";
            f.ACTION = "APPROVED";
            f.USER_ID = s.Approver1;
            // first's steps: level 1 approved by Approver1, level 2 still pending.
            Assert.Equal(new[] { "Approved", "Pending" }, Rows(Reports.GetReportByFilter(f)).Select(r => (string)r["approvalstatusname"]));
            f.CUSTOMERID = s.DealerId + 1;
            Assert.Empty(Rows(Reports.GetReportByFilter(f)));

            // The printed complaint: header, lines, steps; nothing for a user of another plant.
            DataSet print = Reports.GetComplaintReportData(s.Approver1, first);
            Assert.Equal((first, 1), ((int)Rows(print).Single()["complaintid"], (int)Rows(print).Single()["approvedlevel"]));
            Assert.Equal(150m, (decimal)Rows(print, 1).Single()["claim_value"]);
            // Steps come in display order, Emp1 before Emp2, though Setup passed Emp2's mapping
            // first.
            Assert.Equal(new[] { s.Emp1, s.Emp2 }, Rows(print, 2).Select(r => (int)r["approvalid"]));
            // A user of another plant gets no header row for the same complaint.
            Assert.Empty(Rows(Reports.GetComplaintReportData(ComplaintTests.NewUser(ComplaintTests.NewPlant(), out _), first)));
        }

        [Fact]
        public void OrderReportsShowOrderedDispatchedAndPendingQuantities()
        {
            var w = new SalesOrderTests.World();
            // Ordered 5 of PartA and 2 of PartB, 7 in all; the amount 600 = 5 × 100 + 2 × 50. The
            // second order, made with 1 as its first argument, is the one the order report leaves
            // out.
            var placed = w.Order(2, (w.PartA, 5), (w.PartB, 2));
            w.Order(1, (w.PartA, 1));
            string dealer = (string)InvoiceTests.Sql("select dealercode from dbo.adm_dealer where dealer_id = @p0", w.Dealer), invoice = "INV" + InvoiceTests.Code();
            // Invoice lines carry dealer code and part number rather than ids, so both are looked
            // up; PartA ships 3 at 100 and PartB 2 at 50.
            var lines = new[] { (w.PartA, 3m, 100m), (w.PartB, 2m, 50m) }.Select(l =>
            {
                var line = InvoiceTests.Line(dealer, invoice, DateTime.Today, (string)InvoiceTests.Sql("select sap_partnumber from dbo.pa_part where part_id = @p0", l.Item1), l.Item2, l.Item3);
                // The web reference number is what ties these invoice lines to the placed order.
                line.WebRefNumber = placed.No;
                return line;
            }).ToList();
            new InvoiceDB().insertInvoice(lines, DateTime.Now);
            // The invoice is first inserted into staging, then moved in; the reports only see it
            // after this second step.
            new CollectionDB().InsertStgtoDmsINVOICE();

            // The order report: the placed order only (not the draft), or its lines (DATAFOR 2).
            var f = new ReportMaster { USER_ID = w.User, AREATYPEID = 6, AREAID = w.City };
            DataRow order = Rows(Reports.GetSaleOrderReportByFilter(f)).Single();
            // Dispatched 5 = 3 + 2 and pending 2 = 7 − 5.
            Assert.Equal((placed.No, 7m, 600m, 5m, 2m), ((string)order["po_no"], (decimal)order["total_qty"], (decimal)order["amount"], (decimal)order["dispatchedqty"], (decimal)order["pendingqty"]));
            f.DATAFOR = 2;
            // Sorting on whether the part is PartB puts PartA first without relying on id values.
            Assert.Equal(new[] { (w.PartA, 5m, 3m, 2m), (w.PartB, 2m, 2m, 0m) },
                Rows(Reports.GetSaleOrderReportByFilter(f)).Select(r => ((int)r["part_id"], (decimal)r["part_qty"], (decimal)r["dispatchedqty"], (decimal)r["pendingqty"])).OrderBy(r => r.Item1 == w.PartB));

            // Pending: only the line still short, worth its pending quantity at its rate.
            f.POID = placed.Id;
            // PartA is short 5 − 3 = 2 at rate 100, giving 200; PartB, fully shipped, is absent.
            DataRow pending = Rows(Reports.GetPendingOrderReportByFilter(f)).Single();
            Assert.Equal((w.PartA, 2m, 200m), ((int)pending["part_id"], (decimal)pending["pendingqty"], (decimal)pending["pendingvalue"]));
            f.DATAFOR = 1;
            Assert.Equal(200m, (decimal)Rows(Reports.GetPendingOrderReportByFilter(f)).Single()["pendingvalue"]);

            // Dispatches: the invoice's lines against the order, and one header for the order and invoice.
            var d = new ReportMaster { USER_ID = w.User, FROMDATE = DateTime.Today, TODATE = DateTime.Today };
            // One dispatch row per invoice line, 3 and 2, sorted so the check ignores row order.
            Assert.Equal(new[] { 3, 2 }, Rows(Reports.GetDispatchOrderReportByFilter(d)).Select(r => (int)r["dispatchedqty"]).OrderByDescending(q => q));
            DataRow hdr = Rows(Reports.GetDispatchOrderHDRByFilter(d)).Single();
            // Two items, 5 units, and basic value 400 = 3 × 100 + 2 × 50.
            Assert.Equal((placed.No, invoice, 2, 5, 400m), ((string)hdr["po_no"], (string)hdr["invoicenumber"], (int)hdr["total_item"], (int)hdr["dispatchedqty"], (decimal)hdr["basicvalue"]));
            // A range starting tomorrow excludes today's invoice.
            d.FROMDATE = DateTime.Today.AddDays(1);
            Assert.Empty(Rows(Reports.GetDispatchOrderHDRByFilter(d)));
            // A city with no orders yields no rows.
            Assert.Empty(Rows(Reports.GetSaleOrderReportByFilter(new ReportMaster { USER_ID = w.User, AREATYPEID = 6, AREAID = w.City + 1 })));
        }
    }
}
