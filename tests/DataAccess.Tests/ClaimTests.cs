/*
 * Drives ClaimDB through the same calls the site makes, and checks the results through ClaimDB's
 * readers and plain SQL on the claim tables. One test covers claim reasons and their sub-category
 * mappings. Another follows a claim from draft through submission and approval to SAP. A third
 * checks that every header field survives two saves, and the last prices lines from an uploaded
 * table. Rows that no method writes (plants, sub-categories) are inserted with InvoiceTests.Sql.
 * Unique names and codes keep each test's rows apart, so the tests can share a database without
 * clearing it.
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
    // Claims, claim reasons and the SAP side of claims, called as the DMS web site calls them.
    [Collection("SAP staging")]
    public class ClaimTests
    {
        // A product category with two sub-categories (sub-categories by plain SQL: no method writes them).
        private static (int category, int first, int second, string secondCode) NewSubCategories()
        {
            // A new segment and category under unique names. Each is looked up by name or parent,
            // because the Add methods' results are not used.
            string segment = GeographyTests.Unique("Segment"), category = GeographyTests.Unique("Category");
            new SegmentDB().AddSegment(new SegmentMaster { SEGMENTNAME = segment, ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
            int segmentId = new SegmentDB().GetAllSegmentList().Single(s => s.SEGMENTNAME == segment).SEGMENT_ID;
            new ProductCategoryDB().AddProductCategory(new ProductCategoryMaster { SEGMENT_ID = segmentId, CATEGORYNAME = category, ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
            int categoryId = new ProductCategoryDB().GetProductCategoryBySegmentId(segmentId).Single().PRODUCTCATEGORY_ID;
            string code = InvoiceTests.Code();
            const string insert = "insert into dbo.cm_sub_category (productcategory_id, subcategorycode, subcategoryname, isactive, createddate) values (@p0, @p1, @p2, 'Y', now()) returning subcategory_id";
            int first = (int)InvoiceTests.Sql(insert, categoryId, "A" + code, "A " + code);
            // Both sub-categories share one random code, prefixed A and B. Only the second code is
            // returned, because a part is later created under it.
            int second = (int)InvoiceTests.Sql(insert, categoryId, "B" + code, "B " + code);
            return (categoryId, first, second, "B" + code);
        }

        /// <summary>
        /// Saves a reason mapped to the given sub-categories and returns its id, found by the
        /// reason's unique name.
        /// </summary>
        private static int NewReason(string name, params int[] subCategories)
        {
            new ClaimDB().AddClaimReason(new ClaimReasonMaster { CLAIMREASONNAME = name, CLAIMCODE = "CR", ISACTIVE = "Y" },
                subCategories.Select(s => new ClaimReasonSubcategoryMaster { SUBCATEGORY_ID = s }).ToList());
            return new ClaimDB().GetAllClaimReason("Y").Single(r => r.CLAIMREASONNAME == name).CLAIMREASONID;
        }

        [Fact]
        public void ClaimReasonsCarrySubCategoriesAndArePickedByPart()
        {
            var sub = NewSubCategories();
            string name = GeographyTests.Unique("Broken");
            int reasonId = NewReason(name, sub.first);
            Assert.Equal("CR", new ClaimDB().GetClaimReasonBYId(reasonId).CLAIMCODE);
            Assert.Equal(new[] { sub.first }, new ClaimDB().GetClaimSubCatDtlByClaimReasonId(reasonId).Select(m => m.SUBCATEGORY_ID));

            // Saved again, its mappings are replaced; the name is taken for others only.
            ClaimReasonMaster reason = new ClaimDB().GetClaimReasonBYId(reasonId);
            // Saving the reason again with the second sub-category only: the read-back shows the
            // first mapping is gone, not kept alongside.
            new ClaimDB().AddClaimReason(reason, new List<ClaimReasonSubcategoryMaster> { new ClaimReasonSubcategoryMaster { CLAIMREASONID = reasonId, SUBCATEGORY_ID = sub.second } });
            Assert.Equal(new[] { sub.second }, new ClaimDB().GetClaimSubCatDtlByClaimReasonId(reasonId).Select(m => m.SUBCATEGORY_ID));
            // A name check with id 0, as for a new reason, rejects a taken name; with the reason's
            // own id, the name is allowed.
            Assert.False(new ClaimDB().IsClaimReasonNameAllow(name, 0));
            Assert.True(new ClaimDB().IsClaimReasonNameAllow(name, reasonId));

            // A part of the second sub-category gets the reason, while it is active.
            int partId = InvoiceTests.NewPart(out string part, 100, sub.secondCode);
            Assert.Equal(part, new ClaimDB().GetPartByPartId(partId).SAP_PARTNUMBER);
            // The part belongs to the second sub-category, so the reason now mapped there applies
            // to it.
            Assert.Equal(new[] { reasonId }, new ClaimDB().GetAllClaimReasonByPart(partId).Select(r => r.CLAIMREASONID));
            reason.ISACTIVE = "N";
            new ClaimDB().UpdateCalimReason(reason);
            // Once inactive, the reason no longer applies to the part, but "ALL" still lists it.
            Assert.Empty(new ClaimDB().GetAllClaimReasonByPart(partId));
            Assert.Contains(new ClaimDB().GetAllClaimReason("ALL"), r => r.CLAIMREASONID == reasonId);

            // Sub-categories by area: by product category, by sub-category.
            Assert.Equal(new[] { sub.first, sub.second }, new ClaimDB().GetAllSubCategoryByFilterId(2, "CLAIM", sub.category.ToString(), 0).Select(s => s.SUBCATEGORY_ID));
        }

        [Fact]
        public void ClaimIsNumberedApprovedListedAndSentToSap()
        {
            string plantCode = "P" + InvoiceTests.Code();
            // The plant is inserted by SQL so that its code can be given to the dealer. Plant
            // queries then reach claims through that dealer.
            int plantId = (int)InvoiceTests.Sql("insert into dbo.cm_plant (org_id, plantcode, isactive, createddate) values (0, @p0, 'Y', now()) returning plant_id", plantCode);
            int dealerId = InvoiceTests.NewDealer(out string dealer, plantCode);
            int partId = InvoiceTests.NewPart(out string part);
            // Invoicing 5 units at 20 makes the part one of the dealer's invoiced parts.
            InvoiceTests.NewInvoice(dealerId, dealer, part, 5, 20);
            Assert.Equal(new[] { partId }, new ClaimDB().GetAllInvoicedPartByDealerId(dealerId).Select(p => p.PART_ID));
            int userId = InvoiceTests.NewUser(dealerId);
            int reasonId = NewReason(GeographyTests.Unique("Damaged"));

            // A draft gets its number but waits for no approval.
            var line = new ClaimDtlMaster { PART_ID = partId, CLAIMREASONID = reasonId, REJECTEDQTY = 2, FRESHQTY = 0, TOTALQTY = 2, FOCQTY = 0, RCVFRESHQTY = 0, RCVFOCQTY = 0, ITEMRATE = 20 };
            string claimNo = new ClaimDB().insertClaim(new ClaimHdrMaster
                {
                    DEALERID = dealerId, CLAIMSTATUSID = 0, BP_REMARKS = "draft", CREATEDBY = "t", CREATORID = userId, GRRRDATE = DateTime.Today,
                    DOCDATE = DateTime.Today, F_TOPAIDAMT = 0, F_TOAMT = 0, NOCASES = "1", WEIGHTKG = "2", INVOICEDATE = DateTime.Today, INVOICEAMT = 100
                },
                new List<ClaimDtlMaster> { line }, "");
            // Even a draft gets a number, which starts with CLM.
            Assert.StartsWith("CLM", claimNo);
            ClaimHdrMaster claim = new ClaimDB().GetAllClaimByUserID(userId).Single(c => c.CLAIMNO == claimNo);
            // Another dealer's claim (saved with no remarks) is not the user's.
            ClaimHdrMaster other = new ClaimDB().getClaimhdrByClaimId(claim.CLAIMID);
            (other.CLAIMID, other.DEALERID, other.CREATORID) = (0, InvoiceTests.NewDealer(out _), userId);
            new ClaimDB().insertClaim(other, new List<ClaimDtlMaster>(), null);
            // The user's list still holds only the first claim, so the list follows the user's
            // dealer and not the creator id.
            Assert.Equal(new[] { claimNo }, new ClaimDB().GetAllClaimByUserID(userId).Select(c => c.CLAIMNO));
            Assert.DoesNotContain(new ClaimDB().GetClaimListApprovelBasedByUserId(userId), c => c.CLAIMID == claim.CLAIMID);
            // Drafts are missing from both the approval list and the plant list.
            Assert.Empty(new ClaimDB().GetAllClaimNotDraftAndPlantId(plantId));

            // Submitted, its lines are replaced, an approval step is logged and it waits for approval.
            claim.CLAIMSTATUSID = 1;
            claim.CREATORID = userId;
            claim.GRRRDATE = claim.DOCDATE = claim.INVOICEDATE = DateTime.Today;
            claim.F_TOPAIDAMT = claim.F_TOAMT = claim.INVOICEAMT = 0;
            claim.NOCASES = "1";
            claim.WEIGHTKG = "2";
            line.CLAIMID = claim.CLAIMID;
            line.REJECTEDQTY = 3;
            // Re-saving keeps the claim number rather than drawing a new one.
            Assert.Equal(claimNo, new ClaimDB().insertClaim(claim, new List<ClaimDtlMaster> { line }, "sent"));
            // Exactly one line remains, holding the new quantity, so the old line was replaced and
            // not added to.
            ClaimDtlMaster saved = new ClaimDB().getClaimDetailByClaimId(claim.CLAIMID).Single();
            Assert.Equal(3m, new ClaimDB().getClaimDetailByClaimDtlId(saved.CLAIMDTLID).REJECTEDQTY);
            Assert.Equal(1, new ClaimDB().getClaimhdrByClaimId(claim.CLAIMID).CLAIMSTATUSID);
            // The approval step keeps the remark given to insertClaim.
            Assert.Equal("sent", InvoiceTests.Sql("select remarks from dbo.claim_approval where claimid = @p0", claim.CLAIMID));
            Assert.Contains(new ClaimDB().GetClaimListApprovelBasedByUserId(userId), c => c.CLAIMNO == claimNo);
            Assert.Equal(claimNo, new ClaimDB().GetAllClaimNotDraftAndPlantId(plantId).Single().CLAIMNO);
            // SAP's rejection view shows the part number and the submitted quantity of 3.
            SAPRejectionOrderDetailMaster rejected = new ClaimDB().GetClaimDetailByClaimno(claimNo).Single();
            Assert.Equal(new object[] { part, 3m }, new object[] { rejected.PARTNUMBER, rejected.REJECTEDQTY });

            // SAP takes it once and its mail attachment is kept.
            Assert.Contains(new ClaimDB().GetPendinClaimFromSAP(1), c => c.CLAIMNO == claimNo);
            // After this update the claim is no longer pending for SAP. The header shows
            // SAP_STATUS 1 and the passed text in SAP_DOC_NOTE.
            new ClaimDB().UpdateCalimByClaimNumber(claimNo, "true");
            Assert.DoesNotContain(new ClaimDB().GetPendinClaimFromSAP(1), c => c.CLAIMNO == claimNo);
            new ClaimDB().UpdateClaimAttachmentPath(claimNo, "/mail/" + claimNo + ".pdf");
            ClaimHdrMaster sent = new ClaimDB().getClaimhdrByClaimId(claim.CLAIMID);
            Assert.Equal(new object[] { 1, "true", "/mail/" + claimNo + ".pdf" }, new object[] { sent.SAP_STATUS, sent.SAP_DOC_NOTE, sent.MAIL_ATTACHMENT });
        }

        [Fact]
        public void ClaimKeepsEveryHeaderFieldItIsSavedWith()
        {
            DateTime day = DateTime.Today;
            var claim = new ClaimHdrMaster
            {
                DEALERID = InvoiceTests.NewDealer(out _), CLAIMSTATUSID = 0, CREATEDBY = "t", CREATORID = 0, TRANSPORTERNAME = "Roadways", GR_RRNO = "GR1",
                GRRRDATE = day.AddDays(-3), DOCNO = "DOC1", DOCDATE = day.AddDays(-2), F_TOPAIDAMT = 120, F_TOAMT = 80, NOCASES = "3", WEIGHTKG = "12.5",
                BP_REMARKS = "torn cartons", INVOICENO = "INV1", INVOICEDATE = day.AddDays(-10), INVOICEAMT = 5000, PROSPECTNAME = "Shop", PROSPECTADDRESS = "Main road"
            };
            // All header fields a claim can carry. The receiving-side ones from GATEENTRYNO on are
            // unset at first, so the first comparison covers their empty values too.
            Func<ClaimHdrMaster, object[]> fields = c => new object[] { c.TRANSPORTERNAME, c.GR_RRNO, c.GRRRDATE, c.DOCNO, c.DOCDATE, c.F_TOPAIDAMT, c.F_TOAMT,
                c.NOCASES, c.WEIGHTKG, c.BP_REMARKS, c.INVOICENO, c.INVOICEDATE, c.INVOICEAMT, c.PROSPECTNAME, c.PROSPECTADDRESS, c.GATEENTRYNO, c.GATEENTRYDATE,
                c.OURSRNO, c.OURSRDATE, c.OURREMARK, c.TOTALDLRCLAIMQTY, c.TOTALHORCVQTY, c.RM_REMARKS, c.TOTALVALUERECIVED, c.TOTALVALUECLAIM };
            string claimNo = new ClaimDB().insertClaim(claim, new List<ClaimDtlMaster>(), "");
            ClaimHdrMaster saved = new ClaimDB().getClaimhdrByClaimId((int)InvoiceTests.Sql("select claimid from dbo.claim_hdr where claimno = @p0", claimNo));
            // Every field is read back as it was saved, dates and decimals included.
            Assert.Equal(fields(claim), fields(saved));

            // Re-saved with the receiving side filled in (the screen sends its user as the creator).
            saved.CREATORID = 0;
            saved.GATEENTRYNO = "GE7";
            saved.GATEENTRYDATE = day.AddDays(-1);
            saved.OURSRNO = "SR9";
            saved.OURSRDATE = day;
            saved.OURREMARK = "checked";
            saved.TOTALDLRCLAIMQTY = 4;
            saved.TOTALHORCVQTY = 3.5m;
            saved.RM_REMARKS = "one short";
            saved.TOTALVALUERECIVED = 350;
            saved.TOTALVALUECLAIM = 400;
            // The second save updates the same claim and returns its existing number.
            Assert.Equal(claimNo, new ClaimDB().insertClaim(saved, new List<ClaimDtlMaster>(), ""));
            Assert.Equal(fields(saved), fields(new ClaimDB().getClaimhdrByClaimId(saved.CLAIMID)));
        }

        [Fact]
        public void ClaimLinesArePricedFromAnUploadedTable()
        {
            int dealerId = InvoiceTests.NewDealer(out string dealer);
            // Two parts, with 50 and 40 as the price the helper takes. Only the first is invoiced
            // to the dealer, 5 units at 30.
            InvoiceTests.NewPart(out string invoiced, 50);
            InvoiceTests.NewPart(out string notInvoiced, 40);
            InvoiceTests.NewInvoice(dealerId, dealer, invoiced, 5, 30);

            var table = new DataTable();
            table.Columns.Add("PARTNUMBER", typeof(string));
            table.Columns.Add("REJECTEDQTY", typeof(decimal));
            table.Columns.Add("FRESHQTY", typeof(decimal));
            table.Columns.Add("FOCQTY", typeof(decimal));
            table.Rows.Add(invoiced, 2m, 1m, 0m);
            table.Rows.Add(notInvoiced, 1m, 0m, 0m);
            table.Rows.Add("NOPART" + InvoiceTests.Code(), 1m, 0m, 0m);
            string error = null;
            // The table is read by column name. Rows whose part number matches no part come back
            // in a second table, and error is passed by ref.
            DataSet set = new ClaimDB().GetClaimDtlByPartTable(table, dealerId, 0, ref error);

            // The dealer's invoice price, else the MRP; the unknown part number comes back apart.
            var rates = set.Tables[0].Rows.Cast<DataRow>().ToDictionary(r => (string)r["partnumber"], r => ((decimal)r["itemrate"], (decimal)r["itemvalueclaim"]));
            // The invoiced part takes its invoice price of 30. Its claimed value is 30×(2
            // rejected+1 fresh)=90.
            Assert.Equal((30m, 90m), rates[invoiced]);
            // The part never invoiced falls back to its price of 40, so one unit gives 40.
            Assert.Equal((40m, 40m), rates[notInvoiced]);
            // The unknown part number is not priced and comes back alone in the second table.
            Assert.StartsWith("NOPART", (string)set.Tables[1].Rows.Cast<DataRow>().Single()["partnumber"]);
        }
    }
}
