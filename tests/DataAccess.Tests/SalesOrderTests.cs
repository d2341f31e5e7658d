/*
 * Integration tests that drive the sales order, cart, schedule and scheme data classes against a
 * live PostgreSQL database and check what they read back. Each test builds a fresh World, which
 * inserts its own plant, city, user, dealer, address and two parts, so tests do not depend on each
 * other's rows. Rows the library cannot write are inserted with raw SQL through Sql, and the
 * library calls then read and change them. Most expected amounts come from the two part MRPs (100
 * and 50) and the dealer's seeded credit figures.
 */
using BusinessObject;
using DataAccess.Entities;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Sales orders, the cart, delivery schedules and schemes, called as the DMS web site calls them.
    public class SalesOrderTests
    {
        // Plain SQL for reference rows that the library does not write (plants, users, dealers, parts, SAP rows).
        internal static int Sql(string sql)
        {
            // Opens and disposes a new connection on every call, using the same named connection
            // string as the library, so each statement commits on its own.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    // ExecuteScalar gives null when the statement returns no rows, as with an
                    // insert that has no returning clause; that case becomes 0, so callers can
                    // ignore the result.
                    return Convert.ToInt32(command.ExecuteScalar() ?? 0);
                }
            }
        }

        // A plant with a city in it, a user whose area is that city, a dealer there and two parts of the plant.
        internal sealed class World
        {
            /// <summary>
            /// Ids of the rows the constructor inserts; tests pass them to the library calls and
            /// compare them with what comes back.
            /// </summary>
            public int Plant, City, User, Dealer, Address, PartA, PartB;
            public World()
            {
                Plant = Sql("insert into dbo.cm_plant (org_id, plantcode, isactive, createddate) values (1, 'P1', 'Y', now()) returning plant_id");
                string cityName = GeographyTests.Unique("City");
                new CityDB().Insert(new CityMaster { CITYNAME = cityName, ISACTIVE = "Y" });
                // The result of Insert is not used here; the new id is found again by the city's
                // unique name, and Single fails if that name matches no row or more than one.
                City = new CityDB().GetAllCity().Single(c => c.CITYNAME == cityName).CITY_ID;
                int emp = Sql($"insert into dbo.cm_emp (empname, plant_id, isactive) values ('Emp', {Plant}, 'Y') returning emp_id");
                User = Sql($"insert into dbo.adm_user (emp_id, usercode, isactive) values ({emp}, 'u', 'Y') returning user_id");
                // Links the user to the city, so calls that filter by the user's area find this
                // dealer's orders and this city's prospects.
                Sql($"insert into dbo.adm_user_area (city_id, user_id, isactive) values ({City}, {User}, 'Y')");
                string code = "D" + Guid.NewGuid().ToString("N").Substring(0, 7); // SAP codes carry no leading zero of their own
                // The seeded credit limit of 100000 and the 1000 already used are the base figures
                // for the credit checks in the pending order test.
                Dealer = Sql($"insert into dbo.adm_dealer (dealercode, dealername, plant_id, isactive, totalcreditlimit, utilizecreditlimit) values ('{code}', 'Dealer', {Plant}, 'Y', 100000, 1000) returning dealer_id");
                // The default address is used as DEALER_ADDRESS_ID on every order and later comes
                // back as the cart line's toId.
                Address = Sql($"insert into dbo.adm_dealer_address (dealer_id, pin_id, city_id, is_default) values ({Dealer}, 1, {City}, 'Y') returning dealer_address_id");
                // The MRPs of 100 and 50 drive every amount the tests expect, such as 3 × 100 + 2
                // × 50 = 400.
                PartA = NewPart(Plant, 100);
                PartB = NewPart(Plant, 50);
            }

            /// <summary>
            /// Status 1 leaves the order a draft and 2 places it, as the pending order test shows;
            /// the number comes back from insertSalesOrder.
            /// </summary>
            public (string No, int Id) Order(int status, params (int Part, int Qty)[] lines)
            {
                var order = new SalesOrderMaster
                {
                    PO_TYPE_ID = 1, PO_DATE = DateTime.Today, DEALER_ADDRESS_ID = Address, PROSPECT_TYPE_ID = 1, PO_STATUS = status,
                    FROM_ID = Dealer, TO_ID = Plant, CREATED_ID = User, CREATED_DATE = DateTime.Now, CREATED_BY = "test"
                };
                string no = new SalesOrderDB().insertSalesOrder(order, lines.Select(l => new SalesOrderDetailMaster { PO_DTL_ID = 0, PART_ID = l.Part, PART_QTY = l.Qty }).ToList());
                // PO_HDR_ID is read from the object after the call, so the insert is expected to
                // write the new header id back into it.
                return (no, order.PO_HDR_ID);
            }
        }

        /// <summary>
        /// The part number is unique and the SAP number random, so parts from different tests never
        /// collide; MOQ is 1, so any quantity is allowed.
        /// </summary>
        internal static int NewPart(int plantId, decimal mrp) =>
            Sql($"insert into dbo.pa_part (partfamily_id, plant_id, partnumber, sap_partnumber, partdescription, isactive, createddate, mrp, moq) values (1, {plantId}, '{GeographyTests.Unique("PN")}', 'SAP{Guid.NewGuid().ToString("N").Substring(0, 6)}', 'Part', 'Y', now(), {mrp}, 1) returning part_id");

        // A discount scheme for one dealer and one part (or the parts of an item group): PERCENT off from MINQTY on.
        private static string NewScheme(World w, string name, int minQty, decimal percent, int schemeId = 0, int itemGroup = 0)
        {
            // Returns the scheme code that AddSchemeApplicator makes. The validity window runs
            // from yesterday to 30 days ahead, so today always falls inside it. With an item group
            // the item list is empty and only the group is linked; without one, PartA alone is the
            // scheme's item.
            return new SchemeApplicatorDB().AddSchemeApplicator(
                new SchemeHDRMaster { SCHEME_ID = schemeId, SCHEMENAME = name, SCHEMESTATUS = 1, APPLY_ON_ID = 1, FROM_DATE = DateTime.Today.AddDays(-1), TO_DATE = DateTime.Today.AddDays(30), ISACTIVE = "Y", CREATEDBY = "test", CREATEDON = DateTime.Now, MODIFYON = DateTime.Now },
                new List<SchemePartyDetailMaster> { new SchemePartyDetailMaster { DEALERID = w.Dealer, CREATEDON = DateTime.Now } },
                itemGroup != 0 ? new List<SchemeItemDetailMaster>() : new List<SchemeItemDetailMaster> { new SchemeItemDetailMaster { ITEM_ID = w.PartA, CREATEDON = DateTime.Now } },
                new List<SchemeSlabDetailMaster> { new SchemeSlabDetailMaster { SCHEME_ID = 0, MIN_QTY = minQty, MIN_ITEM = 1, X_FACTOR = "%", DISCOUNT_RATE_OR_QTY = percent, CREATEDON = DateTime.Now } },
                itemGroup == 0 ? new List<SchemeItemGroupMaster>() : new List<SchemeItemGroupMaster> { new SchemeItemGroupMaster { ITEMGROUP_ID = itemGroup } }, new List<SchemePartyGroupMaster>(), "INSERT", w.User, "");
        }

        [Fact]
        public void OrderIsNumberedPricedListedAndItsLinesDeleted()
        {
            var w = new World();
            // The first order holds two lines (3 of A, 2 of B); the second is made only to check
            // that numbering runs on by one.
            var first = w.Order(1, (w.PartA, 3), (w.PartB, 2));
            var second = w.Order(1, (w.PartB, 1));
            Assert.Matches(@"^SO/\d{4}/\d{6}$", first.No);
            // "SO/" plus four digits plus "/" is 8 characters, so Substring(8) is the six-digit
            // running number; this holds only if nothing else numbers an order between the two
            // calls.
            Assert.Equal(int.Parse(first.No.Substring(8)) + 1, int.Parse(second.No.Substring(8)));

            SalesOrderMaster order = new SalesOrderDB().GetSalesOrdrerByID(first.Id);
            Assert.Equal(first.No, order.BASE_PO_NO);
            // 3 × 100 + 2 × 50 = 400.
            Assert.Equal(400m, order.FINAL_AMOUNT);
            Assert.Equal(w.Plant, order.PLANTID);
            var lines = new SalesOrderDB().GetOrderDetailByOrderID(first.Id);
            Assert.Equal(new[] { w.PartA, w.PartB }, lines.Select(l => l.PART_ID.Value));
            Assert.Equal(100m, lines[0].MRP);
            Assert.Equal(first.Id, new SalesOrderDB().GetOrderByOrderNumber(first.No).PO_HDR_ID);
            Assert.Single(new SalesOrderDB().GetOrderListByBasePoNumber(first.No));
            // All three lists show newest first. GetPOByDealerId takes a comma-separated id
            // string, here the dealer id followed by 0.
            foreach (var list in new[] { new SalesOrderDB().GetAllSalesOrderByCreatedId(w.User), new SalesOrderDB().GetPoByUserArea(w.User), new SalesOrderDB().GetPOByDealerId(w.Dealer + ",0") })
                Assert.Equal(new[] { second.Id, first.Id }, list.Select(o => o.PO_HDR_ID));

            // Saving the order again sets the quantity of a line it has and adds a new part.
            order.PO_STATUS = 1;
            int partC = NewPart(w.Plant, 10);
            // Lines are matched by part, not by PO_DTL_ID: part A's existing line is set to 5, not
            // raised from 3 to 8, and part C becomes a new third line.
            new SalesOrderDB().insertSalesOrder(order, new List<SalesOrderDetailMaster> { new SalesOrderDetailMaster { PO_DTL_ID = 0, PART_ID = w.PartA, PART_QTY = 5 }, new SalesOrderDetailMaster { PO_DTL_ID = 0, PART_ID = partC, PART_QTY = 1 } });
            Assert.Equal(new[] { 5m, 2m, 1m }, new SalesOrderDB().GetOrderDetailByOrderID(first.Id).Select(l => l.PART_QTY.Value));
            // 5 × 100 + 2 × 50 + 1 × 10 = 610, so the header total is worked out again on save.
            Assert.Equal(610m, new SalesOrderDB().GetSalesOrdrerByID(first.Id).FINAL_AMOUNT);

            Assert.Equal("Deleted", new SalesOrderDB().deleteSalesOrderDetails(first.Id, w.PartB));
            // Deleting a line that is already gone returns "Not found" rather than throwing.
            Assert.Equal("Not found", new SalesOrderDB().deleteSalesOrderDetails(first.Id, w.PartB));
            // After part B goes, lines A and C remain, so the header's item count drops from 3 to
            // 2.
            Assert.Equal(2, new SalesOrderDB().GetSalesOrdrerByID(first.Id).TOTAL_ITEM);
            new SalesOrderDB().DeleteAllPoDTLByPoId(first.Id);
            Assert.Empty(new SalesOrderDB().GetOrderDetailByOrderID(first.Id));
            // Removing every line also brings the header total back to 0.
            Assert.Equal(0m, new SalesOrderDB().GetSalesOrdrerByID(first.Id).FINAL_AMOUNT);
        }

        [Fact]
        public void PlacedOrderIsPendingCountsOnCreditAndGoesToSap()
        {
            var w = new World();
            // Two months of targets this year, 5000 + 3000, give the total target of 8000 checked
            // below.
            Sql($"insert into dbo.adm_dealer_target (dealerid, year, month, monthlytarget) values ({w.Dealer}, {DateTime.Today.Year}, 'Jan', 5000), ({w.Dealer}, {DateTime.Today.Year}, 'Feb', 3000)");
            var draft = w.Order(1, (w.PartB, 1));
            var placed = w.Order(2, (w.PartA, 4));
            // Given the dealer and status 1, the call finds the draft, not the placed order.
            Assert.Equal(draft.Id, new SalesOrderDB().GetPendingSalesOrdrerIdByUserId(w.Dealer, 1));
            Assert.Contains(new SalesOrderDB().GetAllPendingOrder(), o => o.PO_HDR_ID == placed.Id);
            Assert.DoesNotContain(new SalesOrderDB().GetAllPendingOrder(), o => o.PO_HDR_ID == draft.Id);
            Assert.Equal(new[] { placed.Id }, new SalesOrderDB().GetOrdersOfPendingQty(w.Dealer, 1, w.PartA).Select(o => o.PO_HDR_ID));

            DealerCreditTargetInfo credit = new SalesOrderDB().GetDealerCreditTargetInfo(w.Dealer);
            // Only the placed order counts: 4 × 100 = 400 is added to the seeded 1000, giving 1400
            // used and 100000 − 1400 = 98600 left; the target of 8000 less 400 leaves 7600. The
            // draft's 50 counts nowhere.
            Assert.Equal(new decimal?[] { 100000, 1400, 98600, 8000, 400, 7600 },
                new[] { credit.TOTALCREDITLIMIT, credit.UTILIZECREDITLIMIT, credit.BALANCECREDITLIMIT, credit.TOTALTARGET, credit.UTILIZETARGET, credit.BALANCETARGET });

            // The placed order has one line, and its plant code is the 'P1' inserted by World.
            SAPSalesOrderMaster line = new SalesOrderDB().GetSalesOrderDetailByPoNumber(placed.No).Single();
            Assert.Equal("P1", line.PLANTCODE);
            Assert.Equal(4m, line.PART_QTY);
            // After "TRUE" is passed, SAP_STATUS reads back as 1 and the text is kept as
            // SAP_DOC_NOTE.
            new SalesOrderDB().UpdateSalesOrdrerByPoNumber(placed.No, "TRUE");
            new SalesOrderDB().UpdatePoAttachmentPath(placed.No, "/mail/po.pdf");
            SalesOrderMaster sent = new SalesOrderDB().GetSalesOrdrerByID(placed.Id);
            Assert.Equal(new object[] { 1, "TRUE", "/mail/po.pdf" }, new object[] { sent.SAP_STATUS, sent.SAP_DOC_NOTE, sent.MAIL_ATTACHMENT });
            // Once sent to SAP the order is no longer pending, and its 400 stops counting, so used
            // credit falls back to 1000.
            Assert.DoesNotContain(new SalesOrderDB().GetAllPendingOrder(), o => o.PO_HDR_ID == placed.Id);
            Assert.Equal(1000m, new SalesOrderDB().GetDealerCreditTargetInfo(w.Dealer).UTILIZECREDITLIMIT);

            sent.REMARKS = "urgent";
            sent.SAP_ORDER_NO = "4500001";
            new SalesOrderDB().UpdatePOHeader(sent);
            Assert.Equal("4500001", new SalesOrderDB().GetSalesOrdrerByID(placed.Id).SAP_ORDER_NO);

            // Prices lines that are not saved in any order: 3 of part B at 50 gives 150.
            DataTable parts = new SalesOrderDB().DownloadSAPData(w.Dealer, w.Address, new List<SalesOrderDetailMaster> { new SalesOrderDetailMaster { PO_DTL_ID = 0, PART_ID = w.PartB, PART_QTY = 3 } }).Tables[0];
            Assert.Equal(150m, parts.Rows[0]["amount"]);
        }

        [Fact]
        public void SchemeGivesTheOrderItsDiscount()
        {
            var w = new World();
            // A 10% slab from a quantity of 5, for part A and this dealer only.
            NewScheme(w, GeographyTests.Unique("Ten off"), 5, 10);
            var schemes = new SchemeApplicatorDB();
            Assert.Equal(10m, schemes.GetItemLineDiscount(w.PartA, w.Dealer, 1, 5).DISCOUNT);
            // Rate is MRP less the discount: 100 × (1 − 10%) = 90.
            Assert.Equal(90m, schemes.GetItemLineDiscount(w.PartA, w.Dealer, 1, 5).RATE);
            Assert.Equal(0m, schemes.GetItemLineDiscount(w.PartA, w.Dealer, 1, 4).DISCOUNT);   // below the slab
            Assert.Equal(0m, schemes.GetItemLineDiscount(w.PartB, w.Dealer, 1, 9).DISCOUNT);   // a part the scheme lacks

            var order = w.Order(1, (w.PartA, 6), (w.PartB, 2));
            // The 6 of part A reach the slab and get 10%; part B has no scheme, so saving the
            // order applies the discount line by line.
            Assert.Equal(new[] { 10m, 0m }, new SalesOrderDB().GetOrderDetailByOrderID(order.Id).Select(l => l.DISCOUNT.Value));
            // 6 × 100 × 10% = 60 is summed into the header's SCHEME_DISCOUNT.
            Assert.Equal(60m, new SalesOrderDB().GetSalesOrdrerByID(order.Id).SCHEME_DISCOUNT);
            // Applied to the saved order, the call returns one row, for part A, and also records
            // it in po_appliedscheme, as the next count checks.
            ApplySchemeMaster applied = new SalesOrderDB().ApplySchemeOnPO(w.Dealer.ToString(), "", "", "Y", order.Id).Single();
            Assert.Equal(new object[] { w.PartA, 10m, 60m }, new object[] { applied.PART_ID, applied.DISCOUNTPER, applied.DISCOUNTAMT });
            Assert.Equal(1, Sql($"select count(*) from dbo.po_appliedscheme where poid = {order.Id}"));
            // The string form lists part:quantity pairs; both quantities are 5, but only part A is
            // in the scheme, so one row comes back.
            Assert.Single(new SalesOrderDB().ApplySchemeOnPO(w.Dealer.ToString(), w.PartA + ":5," + w.PartB + ":5"));
            Assert.Equal(applied.SCHEME_ID, new SalesOrderDB().GetItemSchemesName(order.Id, w.Dealer, 1, w.PartA, 6).Single().SCHEME_ID);

            // An uploaded table is priced by part number; an unknown number comes back in the second table.
            var excel = new DataTable();
            excel.Columns.Add("PARTNUMBER", typeof(string));
            excel.Columns.Add("PART_QTY", typeof(decimal));
            // The upload is keyed by part number, so part A's number is read back to build the
            // row.
            string partNumber = new ItemDB().GetByItemId(w.PartA).PARTNUMBER;
            excel.Rows.Add(partNumber, 5m);
            excel.Rows.Add("NO-SUCH-PART", 1m);
            string error = null;
            DataSet priced = new SalesOrderDB().GetOrderDetailByPartTable(excel, w.Dealer, w.Address, 1, 0, "u", ref error);
            // Only the known row is priced: 5 × 90 (MRP less 10%) = 450.
            Assert.Equal(450m, priced.Tables[0].Rows.Cast<DataRow>().Single()["totalamount"]);
            Assert.Equal("NO-SUCH-PART", priced.Tables[1].Rows.Cast<DataRow>().Single()["partnumber"]);
            // The error text passed by ref comes back set to the empty string.
            Assert.Equal("", error);
        }

        [Fact]
        public void SchemeGivesNoDiscountThroughAnInactiveGroupLineOrOnceRefused()
        {
            var w = new World();
            var db = new SchemeApplicatorDB();
            // Part A is in the scheme's item group by a line with no status, part B by a line made inactive.
            new ItemGroupMasterDB().AddItemGroupDetail(new ItemGroupMaster { ITEMGRPCODE = "G1", ITEMGRPNAME = GeographyTests.Unique("Group"), ISACTIVE = "Y", PLANTID = w.Plant, CREATEDON = DateTime.Now },
                new List<ItemGroupDetailMaster> { new ItemGroupDetailMaster { PART_ID = w.PartA, CREATEDON = DateTime.Now }, new ItemGroupDetailMaster { PART_ID = w.PartB, ISACTIVE = "N", CREATEDON = DateTime.Now } });
            // A fresh plant has only this group, so Single is safe to use here.
            int group = new ItemGroupMasterDB().GetAllItemGroupList(w.Plant).Single().ITEMGRPHDR_ID;
            // A 15% slab from a quantity of 1, reaching parts only through the item group.
            string code = NewScheme(w, GeographyTests.Unique("Fifteen off"), 1, 15, itemGroup: group);
            // Part A's group line, with no status, gives 15%; part B's line, marked "N", gives
            // nothing at the same quantity.
            Assert.Equal(new[] { 15m, 0m }, new[] { w.PartA, w.PartB }.Select(p => db.GetItemLineDiscount(p, w.Dealer, 1, 5).DISCOUNT.Value));

            // Refused, the scheme gives no discount.
            SchemeHDRMaster refused = db.GetAllSchemeHDRList(1, w.User).Single(s => s.SCHEMECODE == code);
            // Setting APPROVE_STATUS to "R" is enough to stop the scheme, as the next assert
            // shows, though its dates and active flag are unchanged.
            refused.APPROVE_STATUS = "R";
            db.UpdateScheme(refused);
            Assert.Equal(0m, db.GetItemLineDiscount(w.PartA, w.Dealer, 1, 5).DISCOUNT);
        }

        [Fact]
        public void SchemeIsSavedListedUpdatedAndChecked()
        {
            var w = new World();
            var db = new SchemeApplicatorDB();
            string name = GeographyTests.Unique("Scheme");
            string code = NewScheme(w, name, 2, 5);
            // List 1 for this user holds the new scheme; its code is the key used to find it.
            SchemeHDRMaster scheme = db.GetAllSchemeHDRList(1, w.User).Single(s => s.SCHEMECODE == code);
            // The code is "SCH" and the id padded to five digits, for example id 42 gives
            // SCH00042.
            Assert.Equal("SCH" + scheme.SCHEME_ID.ToString("00000"), code);
            Assert.Equal(w.Plant, db.GetBySchemHDRId(scheme.SCHEME_ID).PLANTID);
            Assert.Contains(db.GetAllSchemeHDRList(2, w.User), s => s.SCHEME_ID == scheme.SCHEME_ID);
            Assert.Equal(w.Dealer, db.GetSchemePartyDetailBySchemeId(scheme.SCHEME_ID).Single().DEALERID);
            Assert.Equal(w.PartA, db.GetSchemeItemDetailBySchemeId(scheme.SCHEME_ID).Single().ITEM_ID);
            Assert.Equal(new[] { scheme.SCHEME_ID }, db.GetSchemeHDRListByDealerId(w.Dealer).Select(s => s.SCHEME_ID));
            // The dealer and part ids go in as comma-separated strings; one row comes back, naming
            // the dealer that already has the part in a scheme.
            Assert.Equal(w.Dealer, (int)db.CheckDealerPartExist(1, w.Dealer + "," + 0, w.PartA + "," + w.PartB).Rows.Cast<DataRow>().Single()["dealer_id"]);

            // Saving it again replaces its details: now a group of parts for a group of parties gets its slab.
            int itemGroup = Sql("insert into dbo.item_group_hdr (itemgrpname, createdon) values ('Items', now()) returning itemgrphdr_id");
            Sql($"insert into dbo.item_group_dtl (itemgrphdr_id, part_id, createdon) values ({itemGroup}, {w.PartB}, now())");
            int partyGroup = Sql("insert into dbo.party_group_hdr (partygrpname) values ('Parties') returning partygrphdr_id");
            Sql($"insert into dbo.party_group_dtl (partygrphdr_id, party_id) values ({partyGroup}, {w.Dealer})");
            SchemeHDRMaster edited = db.GetBySchemHDRId(scheme.SCHEME_ID);
            edited.MODIFYON = DateTime.Now;
            // In "UPDATE" mode the lists replace the old ones: the direct dealer and part A are
            // dropped, and the scheme now reaches parts and parties only through the groups.
            db.AddSchemeApplicator(edited, new List<SchemePartyDetailMaster>(), new List<SchemeItemDetailMaster>(),
                new List<SchemeSlabDetailMaster> { new SchemeSlabDetailMaster { SCHEME_ID = 0, MIN_QTY = 10, MIN_ITEM = 1, DISCOUNT_RATE_OR_QTY = 7, CREATEDON = DateTime.Now } },
                new List<SchemeItemGroupMaster> { new SchemeItemGroupMaster { ITEMGROUP_ID = itemGroup } }, new List<SchemePartyGroupMaster> { new SchemePartyGroupMaster { PARTYGROUP_ID = partyGroup } }, "UPDATE", w.User, code);
            Assert.Equal(7m, db.GetSchemeSlabDetailBySchemeId(scheme.SCHEME_ID).Single().DISCOUNT_RATE_OR_QTY);
            Assert.Equal(itemGroup, db.GetSchemeItemGroupList(scheme.SCHEME_ID).Single().ITEMGROUP_ID);
            Assert.Equal(partyGroup, db.GetSchemePartyGroupList(scheme.SCHEME_ID).Single().PARTYGROUP_ID);
            // The dealer now reaches the scheme only through the party group, and this lookup does
            // not return it.
            Assert.Empty(db.GetSchemeHDRListByDealerId(w.Dealer));
            // The new slab starts at 10: part B at 9 gets 0, at 10 gets 7, and part A, no longer
            // in the scheme, gets 0.
            Assert.Equal(new[] { 0m, 7m, 0m }, new[] { db.GetItemLineDiscount(w.PartB, w.Dealer, 1, 9), db.GetItemLineDiscount(w.PartB, w.Dealer, 1, 10), db.GetItemLineDiscount(w.PartA, w.Dealer, 1, 10) }.Select(l => l.DISCOUNT.Value));

            SchemeHDRMaster approved = db.GetBySchemHDRId(scheme.SCHEME_ID);
            approved.APPROVE_STATUS = "A";
            db.UpdateScheme(approved);
            // Approval with "A" moves the scheme out of list 2 and into list 3.
            Assert.DoesNotContain(db.GetAllSchemeHDRList(2, w.User), s => s.SCHEME_ID == scheme.SCHEME_ID);
            Assert.Contains(db.GetAllSchemeHDRList(3, w.User), s => s.SCHEME_ID == scheme.SCHEME_ID);

            string applyOn = GeographyTests.Unique("Apply");
            // A row added by SQL appears in the list for "Y" only, so the flag filters by
            // isactive.
            Sql($"insert into dbo.scheme_applicable_on (apply_on_name, isactive, createdon) values ('{applyOn}', 'Y', now())");
            Assert.Contains(db.GetAllSchemeApplyList("Y"), a => a.APPLY_ON_NAME == applyOn);
            Assert.DoesNotContain(db.GetAllSchemeApplyList("N"), a => a.APPLY_ON_NAME == applyOn);

            // The name check finds a duplicate and lets the scheme's own name pass.
            Assert.True(db.IsSchemeNameAllow(name, 0));
            Assert.False(db.IsSchemeNameAllow(name, scheme.SCHEME_ID));
        }

        [Fact]
        public void CartAddsUpListsAndRemoves()
        {
            var w = new World();
            // Two identical adds of quantity 2 end up in the same cart row.
            var cart = new PoCartMaster { PARTID = w.PartA, QUANTITY = 2, USERID = w.User, CUSTOMERID = w.Dealer, fromId = w.Dealer, CUSTOMERTYPEID = 1, STATUS = 1 };
            new SalesOrderDB().AddToCart(cart);
            new SalesOrderDB().AddToCart(cart);
            PoCartMaster item = new SalesOrderDB().GetCartItemByUserCustomerId(w.User, w.Dealer, 1);
            // The second add raises the quantity, 2 + 2 = 4, unlike saving an order, which sets
            // it.
            Assert.Equal(4m, item.QUANTITY);
            item.QUANTITY = 7;
            // The fetched item carries its CART_ID, so this add sets the quantity to 7 instead of
            // adding to it.
            new SalesOrderDB().AddToCart(item);
            Assert.Equal(7m, new SalesOrderDB().GetCartItemByID(item.CART_ID).QUANTITY);
            // Removal is keyed by part, customer, customer type and user, not by cart id.
            new SalesOrderDB().RemoveCartItem(w.PartA, w.Dealer, 1, w.User);
            Assert.Null(new SalesOrderDB().GetCartItemByID(item.CART_ID));

            // The items of the user's draft order for the customer.
            var draft = w.Order(1, (w.PartB, 3));
            // With the cart empty, the call returns the lines of the user's draft order for this
            // dealer.
            PoCartMaster line = new SalesOrderDB().GetCartItemsByUserCustomerId(w.User, w.Dealer, 1).Single();
            // toId is the dealer's default address, and mrp is part B's 50.
            Assert.Equal(new object[] { draft.Id, w.PartB, 3m, w.Address, 50m }, new object[] { line.poHdrId, line.PARTID, line.QUANTITY, line.toId, line.mrp });
            // The part name ends with the description 'Part' that NewPart stores, after " : ".
            Assert.EndsWith(" : Part", line.partName);
        }

        // The schedule rows of an order's line as the screen sends them.
        static DataTable ScheduleRows()
        {
            // A PO_SCHEDULE_ID of 0 marks a new row; a known id makes the save edit that row.
            var rows = new DataTable();
            rows.Columns.Add("PO_SCHEDULE_ID", typeof(int));
            rows.Columns.Add("SCHEDULEDATE", typeof(DateTime));
            rows.Columns.Add("ITEMQTY", typeof(int));
            return rows;
        }

        [Fact]
        public void LineScheduleIsSavedCheckedAndDeleted()
        {
            var w = new World();
            var order = w.Order(1, (w.PartA, 10));
            DataTable rows = ScheduleRows();
            // The two quantities, 4 + 6, add up to the line's 10 that is passed to the save.
            rows.Rows.Add(0, DateTime.Today.AddDays(7), 4);
            rows.Rows.Add(0, DateTime.Today.AddDays(14), 6);
            // With 100 and 10 passed, the save returns "Ok", and each row's RATE reads back as 90.
            Assert.Equal("Ok", new SalesOrderDB().insertScheduleDtail(w.PartA, order.Id, 100, 10, rows));
            var schedule = new SalesOrderDB().GetScheduleDetailofItem(w.PartA, order.Id);
            Assert.Equal(new[] { 4, 6 }, schedule.Select(s => s.ITEMQTY));
            // New rows are numbered 1 and 2 in the order they were sent.
            Assert.Equal(new[] { 1, 2 }, schedule.Select(s => s.DISPLAYORDER));
            Assert.Equal(90m, schedule[0].RATE);

            // The order is dated today, so three days ahead passes with an empty message and three
            // days back is refused.
            Assert.Equal("", new SalesOrderDB().CheckScheduleDateValidation(order.Id, DateTime.Today.AddDays(3)));
            Assert.StartsWith("Schedule date can not be before order date", new SalesOrderDB().CheckScheduleDateValidation(order.Id, DateTime.Today.AddDays(-3)));

            // The first call deletes one row by its schedule id; the second deletes all rows for
            // the part on the order.
            new SalesOrderDB().DeleteScheduleDetailofItm(schedule[0].PO_SCHEDULE_ID);
            Assert.Equal(new[] { 6 }, new SalesOrderDB().GetScheduleDetailofItem(w.PartA, order.Id).Select(s => s.ITEMQTY));
            new SalesOrderDB().DeleteScheduleDetailByPoid(w.PartA, order.Id);
            Assert.Empty(new SalesOrderDB().GetScheduleDetailofItem(w.PartA, order.Id));
        }

        [Fact]
        public void NewScheduleRowsFollowTheLinesLastDisplayOrder()
        {
            var w = new World();
            var order = w.Order(1, (w.PartA, 10));
            DataTable rows = ScheduleRows();
            rows.Rows.Add(0, DateTime.Today, 1);
            rows.Rows.Add(0, DateTime.Today, 2);
            new SalesOrderDB().insertScheduleDtail(w.PartA, order.Id, 100, 10, rows);
            // One row edited and one added, then one more added.
            rows.Clear();
            // Row 1 is edited by its id, so it keeps display order 1 and its quantity becomes 5;
            // row 2 is left as it was.
            rows.Rows.Add(new SalesOrderDB().GetScheduleDetailofItem(w.PartA, order.Id).Single(s => s.DISPLAYORDER == 1).PO_SCHEDULE_ID, DateTime.Today, 5);
            rows.Rows.Add(0, DateTime.Today, 3);
            // The new row is numbered after the line's last display order, 3, and the next save's
            // new row gets 4.
            new SalesOrderDB().insertScheduleDtail(w.PartA, order.Id, 100, 10, rows);
            rows.Clear();
            rows.Rows.Add(0, DateTime.Today, 4);
            new SalesOrderDB().insertScheduleDtail(w.PartA, order.Id, 100, 10, rows);
            // Sorting the tuples makes the comparison independent of the order the rows come back
            // in.
            Assert.Equal(new[] { (1, 5), (2, 2), (3, 3), (4, 4) }, new SalesOrderDB().GetScheduleDetailofItem(w.PartA, order.Id).Select(s => (s.DISPLAYORDER, s.ITEMQTY)).OrderBy(s => s));
        }

        [Fact]
        public void UserSeesPlantPartsAreaProspectsAndDealerIsSyncedFromSap()
        {
            var w = new World();
            Assert.Equal(new[] { w.PartA, w.PartB }.OrderBy(i => i), new SalesOrderDB().GetPartbyUserPlant(w.Plant).Select(p => p.PART_ID).OrderBy(i => i));
            int near = Sql("insert into dbo.prospect_hdr (prospectname, prospecttype_id, isactive) values ('Near', 2, 'Y') returning prospect_id");
            int far = Sql("insert into dbo.prospect_hdr (prospectname, prospecttype_id, isactive) values ('Far', 2, 'Y') returning prospect_id");
            // The far prospect's city id is shifted by 100000 so that it lies outside the user's
            // area; only the near one comes back.
            Sql($"insert into dbo.prospect_address (prospect_id, pin_id, city_id) values ({near}, 1, {w.City}), ({far}, 1, {w.City + 100000})");
            Assert.Equal(new[] { near }, new SalesOrderDB().GetProspectByUserAreaAndPlantId(w.User, 2, "").Select(p => p.PROSPECT_ID));

            string code = new DealerDB().GetByDealerId(w.Dealer).DEALERCODE;
            // The staging code is the dealer code with four zeros in front, so the job has to
            // match codes across that padding.
            Sql($"insert into dbo.sap_dealer_stg (customercode, companyname, customercreditlimit, issync) values ('0000{code}', 'Synced name', '250000', 'Y')");
            // The job copies the company name onto the dealer; the count after it shows the
            // staging row still exists with issync 'Y'.
            new SalesOrderDB().ExecutedealerJob(w.Dealer);
            DealerMaster dealer = new DealerDB().GetByDealerId(w.Dealer);
            Assert.Equal("Synced name", dealer.DEALERNAME);
            Assert.Equal(1, Sql($"select count(*) from dbo.sap_dealer_stg where customercode = '0000{code}' and issync = 'Y'"));
        }
    }
}
