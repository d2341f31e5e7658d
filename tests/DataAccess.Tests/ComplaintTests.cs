/*
 * Tests CaseTypeMasterDB against the PostgreSQL database named by the DraledexEntities connection
 * string, calling it as the DMS web site and app do. Reference rows such as plants, employees,
 * users, dealers, parts, invoice headers, districts and cities go in as raw SQL through Sql. Zones
 * go in through ZoneDB, and case types with their revision-numbered zone and employee mappings
 * through CaseTypeMasterDB. Setup combines these into one plant whose case type covers one zone
 * and needs two approvers in turn. The complaint tests raise complaints with AddComplaint or
 * AddAppComplaint, take them through approval, rejection, editing and deletion, and read back
 * headers, lines, attachments and history.
 */
using BusinessObject;
using DataAccess.Entities;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Case types, their relations to zones and employees, and complaints with their approvals and attachments,
    // called as the DMS web site and app call them.
    public class ComplaintTests
    {
        // Plain SQL for reference rows that CaseTypeMasterDB does not write; returns the first column of the first row.
        internal static int Sql(string sql)
        {
            // Each call opens and disposes its own connection; Convert.ToInt32 accepts both
            // returned integer ids and count(*) results.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                    return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Every call adds a new plant row, so each test gets its own plant id.
        /// </summary>
        internal static int NewPlant() =>
            Sql("insert into cm_plant (org_id, plantcode, createddate) values (1, 'P', now()) returning plant_id");

        internal static int NewComplaintType() =>
            Sql($"insert into cm_complainttype (ctypename, isactive) values ('{GeographyTests.Unique("Quality")}', 'Y') returning ctypeid");

        // An employee of a plant with a login; returns the user's id and sets the employee's.
        internal static int NewUser(int plantId, out int empId, int? dealerId = null)
        {
            // The user code is derived from the employee id so it differs per employee; without a
            // dealer the literal null is written into the SQL.
            empId = Sql($"insert into cm_emp (empname, plant_id, isactive) values ('{GeographyTests.Unique("Emp")}', {plantId}, 'Y') returning emp_id");
            return Sql($"insert into adm_user (emp_id, dealer_id, usercode, isactive) values ({empId}, {(dealerId?.ToString() ?? "null")}, 'u{empId}', 'Y') returning user_id");
        }

        // A zone holding a state, and a city of that state; returns the zone's id.
        internal static int NewZone(out int cityId)
        {
            // A fresh country makes the final lookup by country id find exactly this zone.
            int countryId = GeographyTests.NewCountry(), stateId = GeographyTests.NewState(countryId);
            new ZoneDB().Insert(new ZoneMaster { ZONENAME = GeographyTests.Unique("Zone"), COUNTRY_ID = countryId, ISACTIVE = "Y", selectedStateIdList = new List<string> { stateId.ToString() } });
            // The city sits in a district of the zone's state, which is how a complaint's city
            // falls in the zone.
            int districtId = Sql($"insert into cm_district (districtname, state_id, isactive) values ('D', {stateId}, 'Y') returning district_id");
            cityId = Sql($"insert into cm_city (cityname, district_id, isactive) values ('City', {districtId}, 'Y') returning city_id");
            return new ZoneDB().GetZoneList().Single(z => z.COUNTRY_ID == countryId).ZONE_ID;
        }

        internal static int NewCaseType(int complaintTypeId, int plantId, int approvalDays = 7, string status = "Y")
        {
            string name = GeographyTests.Unique("Case");
            new CaseTypeMasterDB().AddCaseType(new CaseTypeMaster { CASETYPENAME = name, CTYPEID = complaintTypeId, APPROVALDAYS = approvalDays, PLANTID = plantId, ISACTIVE = status, CREATEDBY = "test", CREATEDDATE = DateTime.Now });
            // The new case type is found by its unique name among the complaint type's case types
            // in the plant.
            return new CaseTypeMasterDB().GetAllCaseTypeByComplaintTypeId(complaintTypeId, plantId).Single(c => c.CASETYPENAME == name).CASETYPEID;
        }

        /// <summary>
        /// Revision 0 is the value the tests pass for a row without a revision.
        /// </summary>
        static CaseType_ZoneMappingMaster ZoneRow(int caseTypeId, int zoneId, int revision = 0) =>
            new CaseType_ZoneMappingMaster { CASETYPEID = caseTypeId, ZONEID = zoneId, REVISION = revision, ISACTIVE = "Y", CREATEDBY = "test", CREATEDDATE = DateTime.Now, MODIFIEDBY = "test" };

        /// <summary>
        /// Display order sets the approver's turn; the follow-up employee is the employee itself.
        /// </summary>
        static CaseType_EmpMappingMaster EmpRow(int caseTypeId, int empId, int order, int revision = 0) =>
            new CaseType_EmpMappingMaster { CASETYPEID = caseTypeId, EMPID = empId, FOLLOWUPID = empId, DEPARTMENTID = 1, WORKINGDAYS = 2, DISPLAYORDER = order, REVISION = revision, ISACTIVE = "Y", CREATEDBY = "test", CREATEDDATE = DateTime.Now, MODIFIEDBY = "test" };

        [Fact]
        public void CaseTypeIsAddedUpdatedListedAndNameChecked()
        {
            int plantId = NewPlant(), ctypeId = NewComplaintType();
            // The second case type has 3 approval days and is inactive.
            int id = NewCaseType(ctypeId, plantId), inactive = NewCaseType(ctypeId, plantId, 3, "N");
            var db = new CaseTypeMasterDB();

            CaseTypeMaster caseType = db.GetByCaseTypeId(id);
            caseType.APPROVALDAYS = 10;
            db.UpdateCaseType(caseType);
            Assert.Equal(10, db.GetByCaseTypeId(id).APPROVALDAYS);

            Assert.Equal(db.GetByComplainTypeId(ctypeId).CTYPENAME, db.GetAllCaseType().Single(c => c.CASETYPEID == id).CTYPENAME);
            Assert.Contains(db.GetAllComplaintTypeByStatus("Y"), c => c.CTYPEID == ctypeId);
            Assert.Contains(db.GetAllCaseTypeByStatus("N"), c => c.CASETYPEID == inactive);
            Assert.DoesNotContain(db.GetAllCaseTypeByStatus("Y"), c => c.CASETYPEID == inactive);
            // Without a plant argument both the active and the inactive case type are listed.
            Assert.Equal(new[] { id, inactive }, db.GetAllCaseTypeByComplaintTypeId(ctypeId).Select(c => c.CASETYPEID).OrderBy(i => i));
            // A case type of this complaint type is not listed under another plant.
            Assert.Empty(db.GetAllCaseTypeByComplaintTypeId(ctypeId, NewPlant()));
            // Status Y excludes the inactive one, and the label joins name and days as "name :
            // days".
            Assert.Equal(caseType.CASETYPENAME + " : 10", db.GetAllCaseTypewithApprovalDaysByComplaintTypeId(ctypeId, "Y").Single().CaseTypeWithApprovalDays);
            // A null status lists both active and inactive case types.
            Assert.Equal(new[] { id, inactive }, db.GetAllCaseTypewithApprovalDaysByComplaintTypeIdPlantId(ctypeId, plantId, null).Select(c => c.CASETYPEID).OrderBy(i => i));

            // The name check finds the existing name with its days in its plant only.
            Assert.True(db.IsCaseTypeNameExist(caseType.CASETYPENAME, 10, plantId));
            // The name matches only together with its current days, 10 after the update.
            Assert.False(db.IsCaseTypeNameExist(caseType.CASETYPENAME, 7, plantId));
        }

        [Fact]
        public void CaseTypeRelationsAreKeptByRevision()
        {
            int plantId = NewPlant(), caseTypeId = NewCaseType(NewComplaintType(), plantId);
            int userId = NewUser(plantId, out int emp1);
            NewUser(plantId, out int emp2);
            int zone1 = NewZone(out _), zone2 = NewZone(out _);
            var db = new CaseTypeMasterDB();

            // Rows without a revision start the next one.
            db.AddCaseRelation(new List<CaseType_ZoneMappingMaster> { ZoneRow(caseTypeId, zone1) }, new List<CaseType_EmpMappingMaster> { EmpRow(caseTypeId, emp2, 2), EmpRow(caseTypeId, emp1, 1) });
            db.AddCaseRelation(new List<CaseType_ZoneMappingMaster> { ZoneRow(caseTypeId, zone2) }, new List<CaseType_EmpMappingMaster> { EmpRow(caseTypeId, emp1, 1) });
            // Revision 1's employees come back in display order, emp1 (order 1) before emp2 (order
            // 2).
            Assert.Equal(new int?[] { emp1, emp2 }, db.GetEmpMappingByCaseTypeId(caseTypeId, 1).Select(e => e.EMPID));
            Assert.Equal(zone2, db.GetZoneMappingByCaseTypeId(caseTypeId, 2).Single().ZONEID);
            // A user of the plant sees one entry per revision; a user of another plant sees none.
            Assert.Equal(new int?[] { 1, 2 }, db.GetAllCaseTypeDeptRelationList(userId).Where(c => c.CASETYPEID == caseTypeId).Select(c => c.REVISION));
            Assert.DoesNotContain(db.GetAllCaseTypeDeptRelationList(NewUser(NewPlant(), out _)), c => c.CASETYPEID == caseTypeId);

            // Zones held by another revision are left out of the free ones.
            Assert.Equal(zone2.ToString(), db.IsZoneExistByCaseTypeId(zone1 + "," + zone2, caseTypeId, 2));

            // Rows of an existing revision replace it; a revision is deleted whole.
            db.AddCaseRelation(new List<CaseType_ZoneMappingMaster> { ZoneRow(caseTypeId, zone2, 1) }, new List<CaseType_EmpMappingMaster> { EmpRow(caseTypeId, emp2, 1, 1) });
            Assert.Equal(zone2, db.GetZoneMappingByCaseTypeId(caseTypeId, 1).Single().ZONEID);
            Assert.Equal(emp2, db.GetEmpMappingByCaseTypeId(caseTypeId, 1).Single().EMPID);
            // With a revision only that revision goes; the call without one then removes what
            // remains.
            db.DeleteCaseRelation(caseTypeId, 2);
            Assert.Empty(db.GetZoneMappingByCaseTypeId(caseTypeId, 2));
            Assert.Empty(db.GetEmpMappingByCaseTypeId(caseTypeId, 2));
            db.DeleteCaseRelation(caseTypeId);
            Assert.Empty(db.GetZoneMappingByCaseTypeId(caseTypeId, 1));
            Assert.Empty(db.GetEmpMappingByCaseTypeId(caseTypeId, 1));
        }

        // A case type of a plant whose zone needs two approvers in turn; the complaint's city lies in that zone.
        internal sealed class Setup
        {
            /// <summary>
            /// Field initializers run before the constructor body, so PlantId and CtypeId are set
            /// when the constructor uses them.
            /// </summary>
            public int PlantId = NewPlant(), CtypeId = NewComplaintType(), CaseTypeId, CityId, DealerId, PartId, InvoiceId, Raiser, Approver1, Approver2, Emp1, Emp2;
            public Setup()
            {
                CaseTypeId = NewCaseType(CtypeId, PlantId);
                int zoneId = NewZone(out CityId);
                Approver1 = NewUser(PlantId, out Emp1);
                Approver2 = NewUser(PlantId, out Emp2);
                // The dealer belongs to the same plant, and the raiser's login is tied to it.
                DealerId = Sql($"insert into adm_dealer (dealername, plant_id, isactive) values ('Dealer', {PlantId}, 'Y') returning dealer_id");
                Raiser = NewUser(PlantId, out _, DealerId);
                PartId = Sql($"insert into pa_part (partfamily_id, partnumber, createddate, moq) values (1, 'P1', now(), 1) returning part_id");
                // The invoice header gives complaint lines and headers a real invoice id to point
                // to.
                InvoiceId = Sql($"insert into invoice_hdr (dealerid, invoicenumber, invoicedate) values ({DealerId}, 'INV1', now()) returning invoice_id");
                // Emp2's mapping is passed first with order 2, so Emp1 still approves first.
                new CaseTypeMasterDB().AddCaseRelation(new List<CaseType_ZoneMappingMaster> { ZoneRow(CaseTypeId, zoneId) },
                    new List<CaseType_EmpMappingMaster> { EmpRow(CaseTypeId, Emp2, 2), EmpRow(CaseTypeId, Emp1, 1) });
            }

            public Complaint_HDRMaster Header(string source) => new Complaint_HDRMaster
            {
                COMPLAINTDATE = DateTime.Now, CITYID = CityId, PROSPECTTYPE_ID = 1, DEALERID = DealerId, CTYPEID = CtypeId, CASETYPEID = CaseTypeId,
                INVOICEID = InvoiceId, COMPLAINTREMARK = "Broken", COMPLAINT_SOURCE = source, ATTACHEDDOCUMENT = "main.pdf", CREATEDBY = "dealer", CREATEDDATE = DateTime.Now
            };

            /// <summary>
            /// Every line claims 3 units worth 150; a null image gives a null path.
            /// </summary>
            public Complaint_DTLMaster Line(string image) => new Complaint_DTLMaster
            {
                PARTID = PartId, RATING = 2, QUALITYRATING = 1, REMARKS = "cracked", INVOICEID = InvoiceId, CLAIM_QTY = 3, CLAIM_VALUE = 150m,
                IMAGENAME = image, IMAGEPATH = image == null ? null : "/img/" + image, IMAGETYPE = "jpg", CREATEDBY = "dealer", CREATEDDATE = DateTime.Now
            };

            /// <summary>
            /// The code's last segment is the running number, which the numbering test compares.
            /// </summary>
            public int Raise() =>
                int.Parse(new CaseTypeMasterDB().AddComplaint("INSERT", Header("WEB"), new List<Complaint_DTLMaster> { Line("a.jpg") }, Raiser, 0, null, null).Split('/').Last());
        }

        static int ComplaintId(string code) => Sql($"select complaintid from complaint_hdr where complaintcode = '{code}'");

        [Fact]
        public void ComplaintIsRaisedApprovedStepByStepAndShownInItsHistory()
        {
            var s = new Setup();
            var db = new CaseTypeMasterDB();
            // Two lines, the second without an image.
            string code = db.AddComplaint("INSERT", s.Header("WEB"), new List<Complaint_DTLMaster> { s.Line("a.jpg"), s.Line(null) }, s.Raiser, 0, null, null);
            // The code is CMP, a four-digit segment, then a five-digit number.
            Assert.Matches(@"^CMP/\d{4}/\d{5}$", code);
            int id = ComplaintId(code);
            Complaint_HDRMaster hdr = db.GetComplaintHDRMasterByComplaintId(id);
            // A new complaint has status 1 and level 0, takes plant and norm days (7) from its
            // case type, and records the raiser as creator.
            Assert.Equal((1, 0, s.PlantId, 7, s.Raiser), (hdr.COMPLAINTSTATUS, hdr.APPROVEDLEVEL.Value, hdr.PLANTID.Value, hdr.NORMDAYS.Value, hdr.CREATORID.Value));
            Assert.Equal(new[] { 150m, 150m }, db.GetAllComplaintDTLMasterByComplaintId(id).Select(l => l.CLAIM_VALUE.Value));
            Assert.Equal("/img/a.jpg", db.GetAllComplaintDTLMasterByComplaintId(id).First().IMAGEPATH);
            Assert.Contains(db.GetAllComplaint(s.Raiser), c => c.COMPLAINTID == id);
            // True while a complaint of this case type and dealer awaits approval.
            Assert.True(db.IsComplaintApprovalExsist(s.CaseTypeId, s.DealerId, 1));

            // The first approver sees it waiting; the second doesn't yet, and may not approve out of turn.
            Assert.Contains(db.GetAllComplaintApprovalList(s.Approver1, 1), c => c.COMPLAINTID == id);
            Assert.DoesNotContain(db.GetAllComplaintApprovalList(s.Approver2, 1), c => c.COMPLAINTID == id);
            // Approver2 is out of turn and the call throws; any exception type passes.
            Assert.ThrowsAny<Exception>(() => db.AddComplaint("APPROVE", hdr, new List<Complaint_DTLMaster>(), s.Approver2, 100m, "no", 0));

            // An approval returns the code; 120 with final flag 0 leaves the value not finally
            // approved.
            Assert.Equal(code, db.AddComplaint("APPROVE", hdr, new List<Complaint_DTLMaster>(), s.Approver1, 120m, "ok up to 120", 0));
            hdr = db.GetComplaintHDRMasterByComplaintId(id);
            Assert.Equal((1, 1, 120m, false), (hdr.COMPLAINTSTATUS, hdr.APPROVEDLEVEL.Value, hdr.APPROVEVALUE.Value, hdr.IsValueFinalApproved));
            Assert.Equal(120m, db.GetComplaintHDRMasterByComplaintIdNew(id).APPROVEVALUE);
            // Approver1 now finds it under list 2, and Approver2 finds it waiting under list 1.
            Assert.Contains(db.GetAllComplaintApprovalList(s.Approver1, 2), c => c.COMPLAINTID == id);
            Assert.Contains(db.GetAllComplaintApprovalList(s.Approver2, 1), c => c.COMPLAINTID == id);

            hdr.CREDITNOTENUMBER = "CN1";
            // The final flag 1 closes the value, and the credit note number is taken from the
            // header passed in.
            db.AddComplaint("APPROVE", hdr, new List<Complaint_DTLMaster>(), s.Approver2, 100m, "final", 1);
            hdr = db.GetComplaintHDRMasterByComplaintIdNew(id);
            // Status 2 and level 2 once both approvers have acted.
            Assert.Equal((2, 2, 100m, true, "CN1"), (hdr.COMPLAINTSTATUS, hdr.APPROVEDLEVEL.Value, hdr.APPROVEVALUE.Value, hdr.IsValueFinalApproved, hdr.CREDITNOTENUMBER));
            // No complaint of this case type and dealer is pending any more.
            Assert.False(db.IsComplaintApprovalExsist(s.CaseTypeId, s.DealerId, 1));
            Assert.Contains(db.GetAllComplaint(s.Approver2), c => c.COMPLAINTID == id);

            List<Complaint_ApprovalMaster> history = db.GetComplaintDTLHistoryByComplaintId(id);
            // One history entry per level, holding the acting employee's id, value and remark.
            Assert.Equal(new[] { (1, s.Emp1, "Approved", 120m, "ok up to 120"), (2, s.Emp2, "Approved", 100m, "final") },
                history.Select(h => (h.APPROVALLEVEL, h.APPROVALID, h.APPROVALSTATUSNAME, h.APPROVEDVALUE.Value, h.APPROVALREMARKS)));
            Assert.All(history, h => Assert.StartsWith("Emp", h.APPROVERNAME));
        }

        [Fact]
        public void ComplaintsAreNumberedInTurnAndARejectionEndsOne()
        {
            var s = new Setup();
            var db = new CaseTypeMasterDB();
            int first = s.Raise(), second = s.Raise();
            // Consecutive complaints get consecutive numbers.
            Assert.Equal(first + 1, second);

            int id = ComplaintId(db.GetAllComplaint(s.Raiser).First().COMPLAINTCODE);
            // A rejection by the first approver sets status 3.
            db.AddComplaint("REJECT", db.GetComplaintHDRMasterByComplaintId(id), new List<Complaint_DTLMaster>(), s.Approver1, 0, "not ours", 0);
            Assert.Equal(3, db.GetComplaintHDRMasterByComplaintId(id).COMPLAINTSTATUS);
            Assert.Equal("Rejected", db.GetComplaintDTLHistoryByComplaintId(id).First().APPROVALSTATUSNAME);
            // After rejection the second approver neither sees the complaint nor may approve it.
            Assert.DoesNotContain(db.GetAllComplaintApprovalList(s.Approver2, 1), c => c.COMPLAINTID == id);
            Assert.ThrowsAny<Exception>(() => db.AddComplaint("APPROVE", db.GetComplaintHDRMasterByComplaintId(id), new List<Complaint_DTLMaster>(), s.Approver2, 0, "late", 0));
        }

        [Fact]
        public void AppComplaintIsEditedAndItsAttachmentsAndItselfDeleted()
        {
            var s = new Setup();
            var db = new CaseTypeMasterDB();
            Complaint_HDRMaster hdr = s.Header("APP");
            // App complaints are raised here without an invoice on header or line.
            hdr.INVOICEID = null;
            Complaint_DTLMaster line = s.Line("b.jpg");
            line.INVOICEID = null;
            int id = ComplaintId(db.AddAppComplaint("INSERT", hdr, new List<Complaint_DTLMaster> { line }, s.Raiser, 0, null, null));
            Assert.Equal("APP", db.GetComplaintHDRMasterByComplaintId(id).COMPLAINT_SOURCE);

            // An edit replaces the lines.
            hdr.COMPLAINTID = id;
            hdr.COMPLAINTREMARK = "Edited";
            line.REMARKS = "edited";
            // The update replaces the single line with two, b.jpg with its new remark and c.jpg.
            db.AddAppComplaint("UPDATE", hdr, new List<Complaint_DTLMaster> { line, s.Line("c.jpg") }, s.Raiser, 0, null, null);
            Assert.Equal("Edited", db.GetComplaintHDRMasterByComplaintId(id).COMPLAINTREMARK);
            List<Complaint_DTL_AttachmentMaster> attachments = db.GetAllComplaintAttatchmentByComplaintId(id);
            // Sorted by path so the comparison does not depend on row order.
            Assert.Equal(new[] { ("/img/b.jpg", "edited"), ("/img/c.jpg", "cracked") }, attachments.Select(a => (a.IMAGEPATH, a.remark)).OrderBy(a => a.Item1));
            Assert.All(attachments, a => Assert.Equal(s.PartId, a.partId));
            // Each attachment can also be reached through its detail line id.
            Assert.Single(db.GetComplaintDTLAttachmentByCDTLId(attachments[0].CDTLID));

            // Only the attachment with this part, complaint and path is removed.
            db.DeletePartAttatchment(s.PartId, id, "/img/b.jpg");
            Assert.Equal("/img/c.jpg", db.GetAllComplaintAttatchmentByComplaintId(id).Single().IMAGEPATH);
            db.DeleteMainAttatchment(id);
            // The main attachment is cleared to an empty string, not null.
            Assert.Equal("", db.GetComplaintHDRMasterByComplaintId(id).ATTACHEDDOCUMENT);

            // Deleting removes header, lines and history, while the invoice stays listed.
            db.DeleteComplaint(id);
            Assert.Null(db.GetComplaintHDRMasterByComplaintId(id));
            Assert.Empty(db.GetAllComplaintDTLMasterByComplaintId(id));
            Assert.Empty(db.GetComplaintDTLHistoryByComplaintId(id));
            Assert.Contains(db.GetAllInvoiceList(), i => i.INVOICE_ID == s.InvoiceId);
        }

        [Fact]
        public void TemporaryAttachmentIsKeptOncePerUserDealerAndPart()
        {
            // The dealer and part ids are plain values; no such rows are created.
            int user = NewUser(NewPlant(), out _), dealer = 7, part = 9;
            var db = new CaseTypeMasterDB();
            db.SaveComplaintAttatchment(new TempComplaintAttatchmentMaster { UserId = user, DealerId = dealer, PartId = part, ImageName1 = "1.jpg" });
            // A second save for the same user, dealer and part overwrites the first.
            db.SaveComplaintAttatchment(new TempComplaintAttatchmentMaster { UserId = user, DealerId = dealer, PartId = part, ImageName1 = "2.jpg", ImageName2 = "3.jpg" });
            Assert.Equal(("2.jpg", "3.jpg"), (db.GetComplaintTempAttatchment(user, dealer, part).ImageName1, db.GetComplaintTempAttatchment(user, dealer, part).ImageName2));
            // Still one row for the user.
            Assert.Equal(1, Sql($"select count(*) from temp_complaint_attatchments where userid = {user}"));
            db.DeleteComplaintTempAttatchment(user, dealer, part);
            // After deletion the lookup returns null.
            Assert.Null(db.GetComplaintTempAttatchment(user, dealer, part));
        }
    }
}
