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
            var place = DealerTests.NewCity();
            int user = DealerTests.NewUser(DealerTests.NewPlant(out _));
            return (user, new UserDB().GetByUserId(user).EMP_ID.Value, place);
        }

        static DSR_HDRMaster Header(int user, DateTime day) =>
            new DSR_HDRMaster { PLANDATE = day, CREATEDBY = user.ToString(), MODIFIEDBY = "", CREATERID = user, DAYTYPEID = 1, REMARKS = "r" };

        static DSR_DTLMaster Visit(int city, DateTime at, string name, DateTime? checkIn = null) =>
            new DSR_DTLMaster { PURPOSE = "Order", CITYID = city, PROSPECTNAME = name, PLANINTIME = at, PLANTOUTTIME = at.AddHours(1),
                CHECKINTIME = checkIn, CHECKOUTTIME = checkIn?.AddHours(1), IS_PALNNEDVISIT = checkIn == null ? "Y" : null, CREATEDBY = "u", ACTUAL_REMARKS = checkIn == null ? null : "walk-in" };

        static string Plan(int user, int emp, DateTime day, params DSR_DTLMaster[] visits) =>
            new DSR_DTLDB().insertdsrhdrdtl(Header(user, day), visits.ToList(), 1, emp, "PLANNED");

        static string Fill(int visitId, DateTime at, string remarks) =>
            new DSR_DTLDB().UPDSiglesdr(new DSR_DTLMaster { CHECKINTIME = at, CHECKOUTTIME = at.AddMinutes(30), MODIFIEDBY = "u", MODIFIEDDATE = at, ACTUAL_REMARKS = remarks }, visitId);

        [Fact]
        public void PlanIsMadeVisitedAndApproved()
        {
            var (user, emp, place) = NewUser();
            int approver = DealerTests.NewUser(DealerTests.NewPlant(out _), place.City), stranger = DealerTests.NewUser(DealerTests.NewPlant(out _));
            DateTime day = DateTime.Today.AddDays(2);
            string code = Plan(user, emp, day, Visit(place.City, day.AddHours(10), "Shop A"), Visit(place.City, day.AddHours(12), "Shop B"));
            Assert.StartsWith("DSR", code);
            Assert.Equal("ALREADY EXISTS", Plan(user, emp, day, Visit(place.City, day.AddHours(14), "Shop C")));

            var hdr = new DSR_HDRMDB();
            DSR_HDRMaster plan = hdr.GetDSRHdrByCreatorIdAndPlanDate(user, day.AddHours(9));
            Assert.Equal((code, 1, emp), (plan.PLANCODE, plan.STATUS.Value, plan.EMP_ID.Value));
            Assert.Equal(plan.PLANID, hdr.GetDSRHdrByEmpIdAndPlanDate(emp, day).PLANID);
            Assert.Equal(plan.PLANID, hdr.GetExistingDsrForDate(day, user).PLANID);
            Assert.Null(hdr.GetExistingDsrForDate(day.AddDays(1), user));
            DSRPlannedCity city = hdr.getMappedCityByPlannedId(plan.PLANID).Single();
            Assert.Equal((place.City, place.CityName), (city.CITYID, city.CityName));
            Assert.Equal(new[] { place.City }, hdr.getAttachedCityIds(plan.PLANID));
            Assert.Equal(place.City, hdr.getMappedCityByplanedcitiesId(city.PLANEDCITIES_ID).CITYID);

            var dtl = new DSR_DTLDB();
            List<DSR_DTLMaster> visits = dtl.Getdsr_dtllist(plan.PLANID);
            Assert.Equal(new[] { "Shop A", "Shop B" }, visits.Select(v => v.PROSPECTNAME));
            Assert.DoesNotContain(hdr.GetDSR_listByUserArea(approver), p => p.PLANID == plan.PLANID);
            Assert.Equal("2", Fill(visits[0].DTLPLAN_ID, day.AddHours(10), "met owner"));
            Assert.Equal("0", Fill(-1, day, "none"));
            Assert.Equal(code, dtl.insertdsrhdrdtl(Header(user, day), new List<DSR_DTLMaster> { Visit(place.City, day.AddHours(15), "Shop D", day.AddHours(15)) }, 1, emp, "UNPLANNED"));

            Assert.Equal(plan.PLANID, hdr.GetDSR_listByUserArea(approver).Single(p => p.CREATERID == user).PLANID);
            Assert.Empty(hdr.GetDSR_listByUserArea(stranger));
            visits = dtl.Getdsr_dtllist(plan.PLANID);
            visits.ForEach(v => v.APPROVALREMARKS = "ok " + v.PROSPECTNAME);
            Assert.Equal("APPROVED", dtl.ApproveDSRDTL(visits, approver, "APPROVE"));
            Assert.Equal("NO RECORDS", dtl.ApproveDSRDTL(new List<DSR_DTLMaster>(), approver, "APPROVE"));

            List<DSR_DTLMaster> seen = dtl.Getdsr_dtllist(plan.PLANID, approver);
            Assert.Equal(new[] { "Shop A:Y:2:met owner:Y:ok Shop A", "Shop B:Y:1::Y:ok Shop B", "Shop D:N:2:walk-in:Y:ok Shop D" },
                seen.Select(v => $"{v.PROSPECTNAME}:{v.IS_PALNNEDVISIT}:{v.STATUSNUMBER}:{v.ACTUAL_REMARKS}:{v.IS_APPROVE}:{v.APPROVALREMARKS}"));
            Assert.Equal(day.AddHours(10), seen[0].CHECKINTIME);
            Assert.Equal(day.AddHours(16), seen[2].CHECKOUTTIME);
            Assert.Empty(dtl.Getdsr_dtllist(plan.PLANID, stranger));
            Assert.Equal(3, dtl.Getdsr_dtllist(plan.PLANID, user).Count);
            Assert.Equal(seen.Select(v => v.DTLPLAN_ID), dtl.GetAlldsr_dtllist(code).Select(v => v.DTLPLAN_ID));
            Assert.Equal("met owner", dtl.GetdsrdtlByDsrDtlId_View(seen[0].DTLPLAN_ID).ACTUAL_REMARKS);
            plan = hdr.GetByPlanHdrId(plan.PLANID);
            Assert.Equal((3, "Y", approver), (plan.STATUS.Value, plan.IS_APPROVED, plan.APPROVALID.Value));
            Assert.Empty(hdr.GetDSR_listByUserArea(approver));
        }
    }
}
