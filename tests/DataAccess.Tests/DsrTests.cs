/*
 * Tests the daily sales report data classes against the database. The helpers create a user with
 * its own plant and a new city, build header and visit objects, and either save a whole plan
 * through insertdsrhdrdtl or fill one visit through UPDSiglesdr. The three tests follow plans
 * through saving, visiting, approval, listing, editing, rescheduling and deletion, checking the
 * returned codes and the rows read back after each step. Dates are set relative to today, and
 * every test makes its own user, so another test's plans never match its lookups.
 */
using BusinessObject;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Daily sales reports (DSR): plans, their visits, actuals and approval.
    public class DsrTests
    {
        // A user of a new plant, with a new city, and the employee behind the user.
        static (int user, int emp, DealerTests.Place place) NewUser()
        {
            // The city is not given to this user's plant. In the first test it matters only
            // through the approver, who is created with this city, and through the CITYID of the
            // visits.
            var place = DealerTests.NewCity();
            int user = DealerTests.NewUser(DealerTests.NewPlant(out _));
            // EMP_ID.Value throws if the user has no employee, so these tests rely on
            // DealerTests.NewUser linking one.
            return (user, new UserDB().GetByUserId(user).EMP_ID.Value, place);
        }

        /// <summary>
        /// CREATERID carries the user as a number, and the creator lookups rely on it. CREATEDBY
        /// holds the same ID as text. The rescheduling test expects DAYTYPEID 1 to become 2 on the
        /// moved plan.
        /// </summary>
        internal static DSR_HDRMaster Header(int user, DateTime day) =>
            new DSR_HDRMaster { PLANDATE = day, CREATEDBY = user.ToString(), MODIFIEDBY = "", CREATERID = user, DAYTYPEID = 1, REMARKS = "r" };

        /// <summary>
        /// Without checkIn the visit is planned: the flag is "Y" and there are no actual times or
        /// remarks. With checkIn it is a walk-in: the flag is null and check-out is one hour later.
        /// For example, a check-in at day+15h gives a check-out at day+16h, which the first test
        /// reads back.
        /// </summary>
        internal static DSR_DTLMaster Visit(int city, DateTime at, string name, DateTime? checkIn = null) =>
            new DSR_DTLMaster { PURPOSE = "Order", CITYID = city, PROSPECTNAME = name, PLANINTIME = at, PLANTOUTTIME = at.AddHours(1),
                CHECKINTIME = checkIn, CHECKOUTTIME = checkIn?.AddHours(1), IS_PALNNEDVISIT = checkIn == null ? "Y" : null, CREATEDBY = "u", ACTUAL_REMARKS = checkIn == null ? null : "walk-in" };

        /// <summary>
        /// Returns a code starting with "DSR" for a new plan. A second PLANNED save by the same
        /// user for the same day returns "ALREADY EXISTS".
        /// </summary>
        internal static string Plan(int user, int emp, DateTime day, params DSR_DTLMaster[] visits) => Save("PLANNED", user, emp, day, visits);

        /// <summary>
        /// Always passes 1 as the third argument. The edit in the second test passes 2, together
        /// with an existing PLANID, to change a saved plan instead.
        /// </summary>
        internal static string Save(string kind, int user, int emp, DateTime day, params DSR_DTLMaster[] visits) =>
            new DSR_DTLDB().insertdsrhdrdtl(Header(user, day), visits.ToList(), 1, emp, kind);

        /// <summary>
        /// Records a check-in, a check-out 30 minutes later and the remarks on one visit. The tests
        /// expect "2" for an existing visit and "0" for an unknown ID, and the filled visit then
        /// reads back with STATUSNUMBER 2.
        /// </summary>
        internal static string Fill(int visitId, DateTime at, string remarks) =>
            new DSR_DTLDB().UPDSiglesdr(new DSR_DTLMaster { CHECKINTIME = at, CHECKOUTTIME = at.AddMinutes(30), MODIFIEDBY = "u", MODIFIEDDATE = at, ACTUAL_REMARKS = remarks }, visitId);

        [Fact]
        public void PlanIsMadeVisitedAndApproved()
        {
            var (user, emp, place) = NewUser();
            // The approver is on another plant but mapped to the plan's city. The stranger has
            // neither, so the stranger's lists must stay empty.
            int approver = DealerTests.NewUser(DealerTests.NewPlant(out _), place.City), stranger = DealerTests.NewUser(DealerTests.NewPlant(out _));
            DateTime day = DateTime.Today.AddDays(2);
            string code = Plan(user, emp, day, Visit(place.City, day.AddHours(10), "Shop A"), Visit(place.City, day.AddHours(12), "Shop B"));
            Assert.StartsWith("DSR", code);
            // The refused plan adds nothing, so Shop C never appears in the visit list below.
            Assert.Equal("ALREADY EXISTS", Plan(user, emp, day, Visit(place.City, day.AddHours(14), "Shop C")));

            var hdr = new DSR_HDRMDB();
            // A 9 a.m. time on the plan day still finds the midnight plan, so the lookup is
            // expected to compare dates only. A freshly saved plan has STATUS 1.
            DSR_HDRMaster plan = hdr.GetDSRHdrByCreatorIdAndPlanDate(user, day.AddHours(9));
            Assert.Equal((code, 1, emp), (plan.PLANCODE, plan.STATUS.Value, plan.EMP_ID.Value));
            Assert.Equal(plan.PLANID, hdr.GetDSRHdrByEmpIdAndPlanDate(emp, day).PLANID);
            Assert.Equal(plan.PLANID, hdr.GetExistingDsrForDate(day, user).PLANID);
            Assert.Null(hdr.GetExistingDsrForDate(day.AddDays(1), user));
            // Both visits share one city, and Single() checks that the city is mapped only once.
            DSRPlannedCity city = hdr.getMappedCityByPlannedId(plan.PLANID).Single();
            Assert.Equal((place.City, place.CityName), (city.CITYID, city.CityName));
            Assert.Equal(new[] { place.City }, hdr.getAttachedCityIds(plan.PLANID));
            Assert.Equal(place.City, hdr.getMappedCityByplanedcitiesId(city.PLANEDCITIES_ID).CITYID);

            var dtl = new DSR_DTLDB();
            List<DSR_DTLMaster> visits = dtl.Getdsr_dtllist(plan.PLANID);
            Assert.Equal(new[] { "Shop A", "Shop B" }, visits.Select(v => v.PROSPECTNAME));
            // While no visit has actuals, the plan is not yet in the approver's list.
            Assert.DoesNotContain(hdr.GetDSR_listByUserArea(approver), p => p.PLANID == plan.PLANID);
            Assert.Equal("2", Fill(visits[0].DTLPLAN_ID, day.AddHours(10), "met owner"));
            Assert.Equal("0", Fill(-1, day, "none"));
            // An UNPLANNED save on a day that already has a plan returns that plan's code and adds
            // Shop D to it, as the three-row list below shows.
            Assert.Equal(code, Save("UNPLANNED", user, emp, day, Visit(place.City, day.AddHours(15), "Shop D", day.AddHours(15))));

            Assert.Equal(plan.PLANID, hdr.GetDSR_listByUserArea(approver).Single(p => p.CREATERID == user).PLANID);
            Assert.Empty(hdr.GetDSR_listByUserArea(stranger));
            visits = dtl.Getdsr_dtllist(plan.PLANID);
            visits.ForEach(v => v.APPROVALREMARKS = "ok " + v.PROSPECTNAME);
            // Each visit carries its own APPROVALREMARKS into the approval. An empty list answers
            // "NO RECORDS" instead of "APPROVED".
            Assert.Equal("APPROVED", dtl.ApproveDSRDTL(visits, approver, "APPROVE"));
            Assert.Equal("NO RECORDS", dtl.ApproveDSRDTL(new List<DSR_DTLMaster>(), approver, "APPROVE"));

            List<DSR_DTLMaster> seen = dtl.Getdsr_dtllist(plan.PLANID, approver);
            // Each row reads as name:planned flag:status:actual remarks:approved:approval remarks.
            // Shop B was never filled, so it keeps status 1 and empty remarks. The walk-in Shop D
            // reads back with the flag "N".
            Assert.Equal(new[] { "Shop A:Y:2:met owner:Y:ok Shop A", "Shop B:Y:1::Y:ok Shop B", "Shop D:N:2:walk-in:Y:ok Shop D" },
                seen.Select(v => $"{v.PROSPECTNAME}:{v.IS_PALNNEDVISIT}:{v.STATUSNUMBER}:{v.ACTUAL_REMARKS}:{v.IS_APPROVE}:{v.APPROVALREMARKS}"));
            Assert.Equal(day.AddHours(10), seen[0].CHECKINTIME);
            Assert.Equal(day.AddHours(16), seen[2].CHECKOUTTIME);
            // Filtered by a viewer, the approver and the creator see all three rows, and the
            // unrelated stranger sees none.
            Assert.Empty(dtl.Getdsr_dtllist(plan.PLANID, stranger));
            Assert.Equal(3, dtl.Getdsr_dtllist(plan.PLANID, user).Count);
            // Listing by plan code must give the same visits in the same order as listing by plan
            // ID.
            Assert.Equal(seen.Select(v => v.DTLPLAN_ID), dtl.GetAlldsr_dtllist(code).Select(v => v.DTLPLAN_ID));
            Assert.Equal("met owner", dtl.GetdsrdtlByDsrDtlId_View(seen[0].DTLPLAN_ID).ACTUAL_REMARKS);
            plan = hdr.GetByPlanHdrId(plan.PLANID);
            // After approval the header has STATUS 3, is marked "Y" and records the approver. It
            // then leaves the approver's pending list.
            Assert.Equal((3, "Y", approver), (plan.STATUS.Value, plan.IS_APPROVED, plan.APPROVALID.Value));
            Assert.Empty(hdr.GetDSR_listByUserArea(approver));
        }

        [Fact]
        public void PlansAreKeptAndListedByCreatorDateAndKind()
        {
            var (user, emp, place) = NewUser();
            // Five days back, so every plan in this test, up to day+3, falls before today.
            DateTime day = DateTime.Today.AddDays(-5);
            var hdr = new DSR_HDRMDB();
            string code = GeographyTests.Unique("P");
            // A direct Insert bypasses the DSR code generation, so the code is made unique here
            // and the row is found again by that code.
            hdr.Insert(new DSR_HDRMaster { PLANCODE = code, PLANDATE = day, CREATERID = user, STATUS = 1 });
            DSR_HDRMaster plan = hdr.GetBydsr_hdrlist().Single(p => p.PLANCODE == code);
            plan.REMARKS = "changed";
            // Update writes the whole object back, and the test checks that PLANDATE survives the
            // change of REMARKS.
            hdr.Update(plan);
            Assert.Equal(("changed", day), (hdr.GetByPlanHdrId(plan.PLANID).REMARKS, hdr.GetByPlanHdrId(plan.PLANID).PLANDATE.Value));

            var dtl = new DSR_DTLDB();
            dtl.Insert(new DSR_DTLMaster { PLANID = plan.PLANID, PROSPECTNAME = "Kept", IS_PALNNEDVISIT = "Y" });
            DSR_DTLMaster visit = dtl.GetAlldsr_dtllist().Single(v => v.PLANID == plan.PLANID);
            visit.PURPOSE = "Payment";
            dtl.Update(visit);
            Assert.Equal(("Kept", "Payment"), (dtl.GetById(visit.DTLPLAN_ID).PROSPECTNAME, dtl.GetPlandtlByPlanDtlId(visit.DTLPLAN_ID).PURPOSE));

            // A walk-in on a day with no plan creates a new plan. Its STATUS is checked as 2 at
            // the end of this test.
            string walkIn = Save("UNPLANNED", user, emp, day.AddDays(2), Visit(place.City, day.AddDays(2).AddHours(9), "Walk", day.AddDays(2).AddHours(9)));
            string planned = Plan(user, emp, day.AddDays(3), Visit(place.City, day.AddDays(3).AddHours(9), "Due"));
            DSR_HDRMaster due = hdr.GetDSRHdrByCreatorIdAndPlanDate(user, day.AddDays(3)), edit = Header(user, day.AddDays(3));
            DSR_DTLMaster dueVisit = dtl.Getdsr_dtllist(due.PLANID).Single();
            (edit.PLANID, edit.REMARKS, dueVisit.PURPOSE) = (due.PLANID, "edited", "Demo");
            // With 2 and an existing PLANID, the save returns the plan's existing code, changes
            // Due and adds Extra.
            Assert.Equal(planned, dtl.insertdsrhdrdtl(edit, new List<DSR_DTLMaster> { dueVisit, Visit(place.City, day.AddDays(3).AddHours(11), "Extra") }, 2, emp, "PLANNED"));
            Assert.Equal(new[] { "Due:Demo", "Extra:Order" }, dtl.Getdsr_dtllist(due.PLANID).Select(v => v.PROSPECTNAME + ":" + v.PURPOSE));
            Assert.Equal("edited", hdr.GetByPlanHdrId(due.PLANID).REMARKS);
            // The creator's plans come back with the latest plan date first: day+3, day+2, then
            // day.
            Assert.Equal(new[] { planned, walkIn, code }, hdr.GetBydsr_hdrlistCreatedId(user).Select(p => p.PLANCODE));
            string Codes(DateTime? from, DateTime? to, string kind) => string.Join(",", hdr.Getdsr_hdrlist(user.ToString(), from, to, kind).Select(p => p.PLANCODE));
            Assert.Equal($"{planned},{walkIn},{code}", Codes(null, null, ""));
            Assert.Equal($"{planned},{code}", Codes(null, null, "PLANNED"));
            Assert.Equal(walkIn, Codes(null, null, "UNPLANNED"));
            // The range from day 12:00 to day+2 01:00 must include the plan dated day at midnight,
            // so the filter is expected to compare dates without time. A null kind, like an empty
            // one, filters nothing.
            Assert.Equal($"{walkIn},{code}", Codes(day.AddHours(12), day.AddDays(2).AddHours(1), null));
            Assert.Equal(2, hdr.GetDSRHdrByCreatorIdAndPlanDate(user, day.AddDays(2)).STATUS);
        }

        [Fact]
        public void PlanIsRescheduledAndDeletedUntilVisited()
        {
            var (user, emp, place) = NewUser();
            DateTime day = DateTime.Today.AddDays(-10), next = day.AddDays(1);
            string code = Plan(user, emp, day, Visit(place.City, day.AddHours(10), "Done"), Visit(place.City, day.AddHours(12), "Missed"));
            var hdr = new DSR_HDRMDB();
            var dtl = new DSR_DTLDB();
            int planId = hdr.GetDSRHdrByCreatorIdAndPlanDate(user, day).PLANID;
            List<DSR_DTLMaster> visits = dtl.Getdsr_dtllist(planId);
            // Only the first visit gets actuals, so only "Missed" remains unvisited.
            Fill(visits[0].DTLPLAN_ID, day.AddHours(10), "ok");

            // Moves the plan to the next day with new in and out times and day type 2, and returns
            // the code of a new plan.
            string moved = hdr.Rescheduledsr_hdr(planId, next, next.AddHours(15), next.AddHours(16), user.ToString(), 2);
            Assert.NotEqual(code, moved);
            DSR_HDRMaster newPlan = hdr.GetDSRHdrByCreatorIdAndPlanDate(user, next);
            Assert.Equal((moved, 2, emp), (newPlan.PLANCODE, newPlan.DAYTYPEID.Value, newPlan.EMP_ID.Value));
            // Only the unvisited visit is copied. R_DTLPLANID points back at the original visit,
            // and the copy takes the new in-time.
            DSR_DTLMaster copy = dtl.Getdsr_dtllist(newPlan.PLANID).Single();
            Assert.Equal(("Missed", visits[1].DTLPLAN_ID, next.AddHours(15)), (copy.PROSPECTNAME, copy.R_DTLPLANID.Value, copy.PLANINTIME.Value));
            // The original visits end with status 2 for the filled one and 3 for the one that was
            // moved.
            Assert.Equal(new int?[] { 2, 3 }, dtl.Getdsr_dtllist(planId).Select(v => v.STATUSNUMBER));
            Assert.Equal(new[] { place.City }, hdr.getAttachedCityIds(newPlan.PLANID));
            // The target day now has a plan, so a second move is refused.
            Assert.Equal("ALREADY EXISTS", hdr.Rescheduledsr_hdr(planId, next, next, next, user.ToString(), 2));

            // The original plan is not deleted, and a plan ID paired with another plan's code is
            // not deleted either. Only a matching ID and code returns 1.
            Assert.Equal(0, hdr.Deletedsr_hdr(planId, code));
            Assert.Equal(0, hdr.Deletedsr_hdr(newPlan.PLANID, code));
            Assert.Equal(1, hdr.Deletedsr_hdr(newPlan.PLANID, moved));
            Assert.Null(hdr.GetByPlanHdrId(newPlan.PLANID));
            // Deleting the moved plan also removes its visits and its city mappings, and leaves
            // the original plan's two visits in place.
            Assert.Empty(dtl.GetAlldsr_dtllist(moved));
            Assert.Empty(hdr.getAttachedCityIds(newPlan.PLANID));
            Assert.Equal(2, dtl.Getdsr_dtllist(planId).Count);
        }
    }
}
