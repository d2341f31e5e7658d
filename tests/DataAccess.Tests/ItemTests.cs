/*
 * Integration tests that run ItemDB and ItemGroupMasterDB against the PostgreSQL database named by
 * the "DraledexEntities" connection string. Each test builds its own Catalogue, a chain of
 * reference rows from plant down to part family plus two parts loaded through the SAP sync, all
 * tied to one unique code so tests do not see each other's parts. Rows with no library writer are
 * inserted with Sql, whose "returning" clause hands back the new key. Tests then call the library
 * and check results against the ids the Catalogue holds, sometimes reading tables directly to
 * confirm side effects such as the price-support log or the sync staging table.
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
    // Parts (ItemDB) and item groups with the catalogue (ItemGroupMasterDB), called as the DMS web site calls them.
    public class ItemTests
    {
        // Runs plain SQL for reference rows that no method writes; returns the first value.
        internal static object Sql(string sql)
        {
            // The connection string is read from configuration on every call. If the
            // "DraledexEntities" entry is missing, the indexer yields null and reading
            // ConnectionString throws before any SQL runs.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // ExecuteScalar gives the first column of the first row. An insert with "returning
                // x_id" therefore yields the new key, which callers cast to int. A statement that
                // returns no rows yields null, which callers that ignore the result never cast.
                return command.ExecuteScalar();
            }
        }

        // A plant with a segment, product category (through the library), sub-category, part family, OEM, unit,
        // vehicle type and a user of the plant (plain SQL), and two parts synced from SAP.
        internal class Catalogue
        {
            /// <summary>
            /// One code, with spaces removed, serves as plant code, family code, OEM code, unit
            /// code and vehicle type code, and prefixes every SAP material number. SapRows can then
            /// point each row at this catalogue's masters by code alone.
            /// </summary>
            public string Code = GeographyTests.Unique("P").Replace(" ", "");
            public int PlantId, SegmentId, CategoryId, SubCategoryId, FamilyId, OemId, UomId, VehicleTypeId, UserId;
            public PartMaster A, B;

            /// <summary>
            /// Order matters: the plant comes before the dealer and user that reference it, and
            /// each catalogue level needs the id of the level above it. OEM, unit and vehicle type
            /// must exist before the sync, because the test below shows the sync resolves them by
            /// code.
            /// </summary>
            public Catalogue()
            {
                PlantId = (int)Sql($"insert into dbo.cm_plant (org_id, plantcode, isactive, createddate) values (1, '{Code}', 'Y', now()) returning plant_id");
                string segment = GeographyTests.Unique("Segment");
                new SegmentDB().AddSegment(new SegmentMaster { SEGMENTNAME = segment, ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
                // The id is found by the unique segment name. Single fails if that name matches no
                // row or more than one.
                SegmentId = new SegmentDB().GetAllSegmentList().Single(s => s.SEGMENTNAME == segment).SEGMENT_ID;
                new ProductCategoryDB().AddProductCategory(new ProductCategoryMaster { SEGMENT_ID = SegmentId, CATEGORYNAME = "Brakes", ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
                // The segment is brand new, so exactly one category can hang under it and Single
                // holds.
                CategoryId = new ProductCategoryDB().GetProductCategoryBySegmentId(SegmentId).Single().PRODUCTCATEGORY_ID;
                SubCategoryId = (int)Sql($"insert into dbo.cm_sub_category (productcategory_id, subcategoryname, isactive, createddate) values ({CategoryId}, 'Pads', 'Y', now()) returning subcategory_id");
                FamilyId = (int)Sql($"insert into dbo.cm_part_family (partfamilycode, partfamilyname, subcategory_id, isactive) values ('{Code}', 'Disc pads', {SubCategoryId}, 'Y') returning partfamily_id");
                OemId = (int)Sql($"insert into dbo.mst_oem (oem_name, oem_code, isactive) values ('Oem {Code}', '{Code}', 'Y') returning oem_id");
                UomId = (int)Sql($"insert into dbo.mst_uom (uomcd, uomdesc, isactive) values ('{Code}', 'Piece', 'Y') returning uom_id");
                VehicleTypeId = (int)Sql($"insert into dbo.mst_vehicletype (vehicletype_name, vehicletypecode, isactive) values ('Truck', '{Code}', 'Y') returning vehicletype_id");
                int dealerId = (int)Sql($"insert into dbo.adm_dealer (dealername, plant_id) values ('Dealer {Code}', {PlantId}) returning dealer_id");
                UserId = (int)Sql($"insert into dbo.adm_user (dealer_id, usercode, isactive) values ({dealerId}, '{Code}', 'Y') returning user_id");
                // The sync loads two parts: material A1 with MRP 100 and B1 with MRP 50, neither
                // flagged for deletion. The assertion pins the success text the method returns.
                Assert.Equal("Successfully saved", new ItemDB().insertSAPart(SapRows(("A1", "Front pad", 100m, ""), ("B1", "Rear pad", 50m, ""))));
                // Parts are matched by SAP_PARTNUMBER, which equals Code plus the suffix written
                // into MATERIALCODE by SapRows.
                var parts = new ItemDB().GetAllItemByPlantId(PlantId);
                A = parts.Single(p => p.SAP_PARTNUMBER == Code + "A1");
                B = parts.Single(p => p.SAP_PARTNUMBER == Code + "B1");
            }

            // SAP part rows of this plant and family: (material suffix, description, MRP, deletion flag).
            public DataTable SapRows(params (string material, string description, decimal mrp, string deletion)[] rows)
            {
                var table = new DataTable();
                // Column names are kept exactly as they stand. PLANT, PARTFAMILY, OEMCODE,
                // VEHICLETYPECODE and BASEDUNITMEASURMENT all receive Code, so every row refers to
                // this catalogue.
                foreach (string column in new[] { "PLANT", "PARTFAMILY", "MATERIALCODE", "DESCRIPTION", "OEMCODE", "VEHICLETYPECODE", "BASEDUNITMEASURMENT", "DELETIONFLAG" })
                    table.Columns.Add(column, typeof(string));
                table.Columns.Add("MRP", typeof(decimal));
                // Standard packing is always 4. The tests read it back as the part's MOQ and as
                // MIN_QTY in the item-group filters.
                table.Columns.Add("STANDARPACKING", typeof(decimal));
                foreach (var row in rows)
                    table.Rows.Add(Code, Code, Code + row.material, row.description, Code, Code, Code, row.deletion, row.mrp, 4m);
                return table;
            }
        }

        [Fact]
        public void SapSyncAddsAndUpdatesPartsWithTheirMasters()
        {
            var c = new Catalogue();
            // Both parts resolved PARTFAMILY (the Code) to the family inserted by the constructor.
            Assert.Equal(new[] { c.FamilyId, c.FamilyId }, new[] { c.A.PARTFAMILY_ID, c.B.PARTFAMILY_ID });
            // Segment, category and sub-category are derived from the family. MOQ 4 comes from
            // STANDARPACKING.
            Assert.Equal((c.SegmentId, c.CategoryId, c.SubCategoryId, 100m, 4m), (c.A.SEGMENTID.Value, c.A.CATEGORYID.Value, c.A.SUBCATEGORYID.Value, c.A.MRP.Value, c.A.MOQ));
            // The OEM, unit and vehicle type ids stored on the part lead back to the rows inserted
            // by the constructor, proving the code lookups hit the right masters.
            Assert.Equal("Oem " + c.Code, new ItemDB().GetOemById(c.A.OEM_ID.Value).OEM_NAME);
            Assert.Equal("Piece", new ItemDB().GetUmoById(c.A.UOM_ID.Value).UOMDESC);
            Assert.Equal("Truck", new ItemDB().GetVehicleTypeById(c.A.VEHICLETYPE_ID.Value).VEHICLETYPE_NAME);
            Assert.Equal("Front pad", new ItemDB().GetByItemId(c.A.PART_ID).PARTDESCRIPTION);
            Assert.Contains(new ItemDB().GetAllItem(), p => p.PART_ID == c.B.PART_ID);

            // A second sync updates the part in place; a deletion flag makes it inactive; an unknown family is left staged.
            var rows = c.SapRows(("A1", "Front pad HD", 120m, ""), ("B1", "Rear pad", 50m, "X"));
            // Values follow SapRows' column order. PARTFAMILY matches no family, and OEM, vehicle
            // type and unit are left null.
            rows.Rows.Add(c.Code, "no such family", c.Code + "C1", "Orphan", null, null, null, "", 1m, 1m);
            new ItemDB().insertSAPart(rows);
            var parts = new ItemDB().GetAllItemByPlantId(c.PlantId);
            // Assumes A comes before B. A now has the new description and MRP 120, and B's
            // deletion flag "X" turned it inactive. The orphan C1 is absent because it never
            // became a part.
            Assert.Equal(new[] { ("Front pad HD", 120m, "Y"), ("Rear pad", 50m, "N") }, parts.Select(p => (p.PARTDESCRIPTION, p.MRP.Value, p.ISACTIVE)));
            // The unmatched row stays in the staging table with issync 'N'.
            Assert.Equal("N", Sql($"select issync from dbo.sync_part_stg where materialcode = '{c.Code}C1'"));

            // The same list as a DataSet.
            DataTable table = new ItemDB().GetItemByPlantId(c.PlantId).Tables.Cast<DataTable>().Single();
            // The DataSet variant holds a single table whose column names are lower case, in the
            // same A-then-B order.
            Assert.Equal(new[] { c.Code + "A1", c.Code + "B1" }, table.Rows.Cast<DataRow>().Select(r => (string)r["sap_partnumber"]));
        }

        [Fact]
        public void PagedPartListSearchesSortsAndPages()
        {
            var c = new Catalogue();
            // A first page of one row, so the page shows only the top row after sorting.
            var request = new DataTablesRequest { Start = 0, Length = 1 };
            // Sorting by description, descending, puts "Rear pad" (B) ahead of "Front pad" (A).
            request.Columns.Add(new Column { Data = "PARTDESCRIPTION", IsOrdered = true, SortDirection = Column.OrderDirection.Descendant });
            int filtered = 0, total = 0;
            var page = new ItemDB().GetAllPart_QuerableList(request, c.PlantId, ref filtered, ref total);
            // With no search, the total count and the filtered count are both the plant's 2 parts.
            Assert.Equal((2, 2, "Rear pad"), (total, filtered, page.Single().PARTDESCRIPTION));

            // The search matches only A's description. The total stays 2 while the filtered count
            // drops to 1.
            request.Search.Value = "Front";
            request.Length = 10;
            page = new ItemDB().GetAllPart_QuerableList(request, c.PlantId, ref filtered, ref total);
            Assert.Equal((2, 1, c.A.PART_ID), (total, filtered, page.Single().PART_ID));

            // A sorted column that is no part field (the grid's action column) is passed over.
            request.Search.Value = "";
            // This extra ordered column has empty Data. The result is still B then A, so the
            // description sort keeps applying.
            request.Columns.Add(new Column { Data = "", IsOrdered = true });
            page = new ItemDB().GetAllPart_QuerableList(request, c.PlantId, ref filtered, ref total);
            Assert.Equal(new[] { c.B.PART_ID, c.A.PART_ID }, page.Select(p => p.PART_ID));
        }

        [Fact]
        public void PriceSupportIsLoggedAndResetWhenOver()
        {
            var c = new Catalogue();
            PartMaster part = c.A;
            part.DISCOUNTAMOUNT = 5m;
            // The support window runs from ten days ago to yesterday, so it has already ended when
            // the reset runs below.
            part.FROM_DATE = DateTime.Today.AddDays(-10);
            part.TO_DATE = DateTime.Today.AddDays(-1);
            part.CREATEDBY = "admin";
            new ItemDB().UpdateItem(part);
            part.DISCOUNTAMOUNT = 7m;
            // The second save changes the discount from 5 to 7 and logs a second support row.
            new ItemDB().UpdateItem(part);
            Assert.Equal(7m, new ItemDB().GetByItemId(part.PART_ID).DISCOUNTAMOUNT);
            // Log rows, in id order, read "N:5 Y:7": each new entry deactivates the earlier one.
            // The amount is cast to int for the text.
            Assert.Equal("N:5 Y:7", Sql($"select string_agg(isactive || ':' || price_suport::int, ' ' order by id) from dbo.part_pricesupport_log where part_id = {part.PART_ID}"));

            // Since TO_DATE was yesterday, the reset sets the discount to 0, clears TO_DATE and
            // leaves no active log row for the part.
            new ItemDB().ResetpriceSupport();
            PartMaster reset = new ItemDB().GetByItemId(part.PART_ID);
            Assert.Equal((0m, (DateTime?)null), (reset.DISCOUNTAMOUNT.Value, reset.TO_DATE));
            Assert.Equal(0L, Sql($"select count(*) from dbo.part_pricesupport_log where part_id = {part.PART_ID} and isactive = 'Y'"));
        }

        [Fact]
        public void StockAndExcelUpdatesChangeTheirParts()
        {
            var c = new Catalogue();
            var stock = new DataTable();
            stock.Columns.Add("PLANT", typeof(string));
            stock.Columns.Add("MATERIALCODE", typeof(string));
            stock.Columns.Add("CURRENTSTOCK", typeof(decimal));
            // Stock rows are keyed by the plant code and the SAP part number.
            stock.Rows.Add(c.Code, c.A.SAP_PARTNUMBER, 42m);
            new ItemDB().updateStock(stock);
            Assert.Equal(42m, new ItemDB().GetByItemId(c.A.PART_ID).CURRENTSTOCK);

            var excel = new DataTable();
            // The Excel update keys rows by PARTNUMBER, not SAP_PARTNUMBER.
            excel.Columns.Add("PARTNUMBER", typeof(string));
            excel.Columns.Add("MRP", typeof(decimal));
            excel.Columns.Add("DISCOUNTAMOUNT", typeof(decimal));
            excel.Columns.Add("TO_DATE", typeof(DateTime));
            excel.Rows.Add(c.B.PARTNUMBER, 55m, 3m, DateTime.Today.AddDays(30));
            // A's discount and end date are DBNull. The part ends up with discount 0 and, as
            // checked below, no log row.
            excel.Rows.Add(c.A.PARTNUMBER, 130m, DBNull.Value, DBNull.Value);
            new ItemDB().UpdateItemByExcel(excel, c.UserId);
            PartMaster a = new ItemDB().GetByItemId(c.A.PART_ID), b = new ItemDB().GetByItemId(c.B.PART_ID);
            Assert.Equal((130m, 0m, 55m, 3m), (a.MRP.Value, a.DISCOUNTAMOUNT.Value, b.MRP.Value, b.DISCOUNTAMOUNT.Value));
            // The user id passed to the update is stored, as text, as the modifier.
            Assert.Equal(c.UserId.ToString(), b.MODIFIEDBY);
            // Only B, with discount 3, gets a support log row.
            Assert.Equal($"{c.B.PART_ID}:3", Sql($"select string_agg(part_id || ':' || price_suport::int, ' ') from dbo.part_pricesupport_log where part_id in ({c.A.PART_ID}, {c.B.PART_ID})"));
        }

        [Fact]
        public void ItemGroupIsAddedUpdatedListedAndCounted()
        {
            var c = new Catalogue();
            string name = GeographyTests.Unique("Group");
            // Builds an active detail line for one part with a minimum quantity.
            Func<int, int, ItemGroupDetailMaster> detail = (partId, qty) => new ItemGroupDetailMaster { PART_ID = partId, MIN_QTY = qty, ISACTIVE = "Y", CREATEDON = DateTime.Now };
            var group = new ItemGroupMaster { ITEMGRPCODE = "G1", ITEMGRPNAME = name, ISACTIVE = "Y", PLANTID = c.PlantId, CREATEDON = DateTime.Now };
            // Adding the group returns its code, "G1". A gets quantity 2 and B gets quantity 3.
            Assert.Equal("G1", new ItemGroupMasterDB().AddItemGroupDetail(group, new List<ItemGroupDetailMaster> { detail(c.A.PART_ID, 2), detail(c.B.PART_ID, 3) }));
            // The plant is new, so it has exactly one group.
            int id = new ItemGroupMasterDB().GetAllItemGroupList(c.PlantId).Single().ITEMGRPHDR_ID;
            Assert.Equal(name, new ItemGroupMasterDB().GetByitemGroupHDRId(id).ITEMGRPNAME);
            Assert.Equal(new[] { c.A.PART_ID, c.B.PART_ID }, new ItemGroupMasterDB().GetItemGroupDTLByitemGroupHDRId(id).Select(d => d.PART_ID).OrderBy(i => i));
            Assert.Contains(new ItemGroupMasterDB().GetAllItemGroupByStatus("Y"), g => g.ITEMGRPHDR_ID == id);
            // The list of existing groups for an id leaves that group itself out.
            Assert.DoesNotContain(new ItemGroupMasterDB().GetAllExistingItemGroupList(id), g => g.ITEMGRPHDR_ID == id);
            // Counts for the group id string: 2 parts, and a quantity of 2 + 3 = 5.
            Assert.Equal((2, 5), (new ItemGroupMasterDB().GetItemsbyItemGroupIds(id.ToString()), new ItemGroupMasterDB().GetItemqtybyItemGroupIds(id.ToString())));
            // With every catalogue filter null, only the group id selects the parts, in A-then-B
            // order.
            Assert.Equal(new[] { c.A.PART_ID, c.B.PART_ID }, new ItemGroupMasterDB().GetItemList(null, null, null, null, null, id).Select(p => p.PART_ID));

            // An existing name is reported (the check answers whether the name is free).
            Assert.False(new ItemGroupMasterDB().IsItemGrpExist(name));
            // A fresh unique name is free, so the check answers true.
            Assert.True(new ItemGroupMasterDB().IsItemGrpExist(GeographyTests.Unique("Group")));

            // An update replaces the details.
            group.ITEMGRPHDR_ID = id;
            group.ITEMGRPDESC = "Pads only";
            // The new detail list holds only B, with quantity 6.
            new ItemGroupMasterDB().UpdateItemGroupDetail(group, new List<ItemGroupDetailMaster> { new ItemGroupDetailMaster { ITEMGRPHDR_ID = id, PART_ID = c.B.PART_ID, MIN_QTY = 6, ISACTIVE = "Y", CREATEDON = DateTime.Now } });
            Assert.Equal("Pads only", new ItemGroupMasterDB().GetByitemGroupHDRId(id).ITEMGRPDESC);
            // A's detail is gone, so the update replaces the details instead of merging them.
            Assert.Equal(new[] { (c.B.PART_ID, (int?)6) }, new ItemGroupMasterDB().GetItemGroupDTLByitemGroupHDRId(id).Select(d => (d.PART_ID, d.MIN_QTY)));
            // Counts after the update: one part, total quantity 6.
            Assert.Equal((1, 6), (new ItemGroupMasterDB().GetItemsbyItemGroupIds(id.ToString()), new ItemGroupMasterDB().GetItemqtybyItemGroupIds(id.ToString())));
        }

        [Fact]
        public void CatalogueListsEachLevelAndFiltersParts()
        {
            var c = new Catalogue();
            var db = new ItemGroupMasterDB();
            // Each lookup goes one level down from the id above it, and each level in this
            // catalogue has a single row.
            Assert.Equal("Pads", db.GetSubCategoryByproductCategoryId(c.CategoryId).Single().SUBCATEGORYNAME);
            Assert.Equal("Disc pads", db.GetPartFamilyBysubCategoryId(c.SubCategoryId).Single().PARTFAMILYNAME);
            Assert.Equal(new[] { c.A.PART_ID, c.B.PART_ID }, db.GetPartBypartFamilyId(c.FamilyId).Select(p => p.PART_ID).OrderBy(i => i));
            Assert.Contains(db.GetAllSubCategoryByStatus("Y"), s => s.SUBCATEGORY_ID == c.SubCategoryId);
            // An empty status still returns the active family.
            Assert.Contains(db.GetAllPartFamilyByStatus(""), f => f.PARTFAMILY_ID == c.FamilyId);
            Assert.Contains(db.GetAllPartByStatus("Y"), p => p.PART_ID == c.B.PART_ID);

            // Filtering on all four levels at once keeps both parts.
            Assert.Equal(2, db.GetItemList(c.SegmentId, c.CategoryId, c.SubCategoryId, c.FamilyId, null, null).Count);
            // Segment plus a part id narrows the list to that one part.
            Assert.Equal(c.B.PART_ID, db.GetItemList(c.SegmentId, null, null, null, c.B.PART_ID, null).Single().PART_ID);
            // A segment id a million above the new one is expected to match no rows.
            Assert.Empty(db.GetItemList(c.SegmentId + 1000000, null, null, null, null, null));
        }

        [Fact]
        public void AreaFiltersListTheLevelBelowAndThePriceList()
        {
            var c = new Catalogue();
            var db = new ItemGroupMasterDB();
            // Level 1 with a segment id lists that segment's categories as ID/NAME pairs.
            Assert.Equal((c.CategoryId, "Brakes"), db.GetAllItemDTLByFilter(1, "ITEMGROUP", c.SegmentId.ToString(), c.UserId).Select(a => (a.ID, a.NAME)).Single());
            Assert.Equal(c.SubCategoryId, db.GetAllItemDTLByFilter(2, "ITEMGROUP", c.CategoryId.ToString(), c.UserId).Single().ID);
            Assert.Equal(c.FamilyId, db.GetAllItemDTLByFilter(3, "ITEMGROUP", c.SubCategoryId.ToString(), c.UserId).Single().ID);
            // Level 4 (through the "id" variant) lists the family's parts, with MIN_QTY 4 taken
            // from standard packing, in A-then-B order.
            Assert.Equal(new[] { (c.A.PART_ID, (int?)4), (c.B.PART_ID, (int?)4) },
                db.GetAllItemDTLByFilterid(4, "ITEMGROUP", c.FamilyId.ToString(), c.UserId).Select(d => (d.PART_ID, d.MIN_QTY)));

            // The app's filter narrows by segment and category.
            Assert.Equal(2, db.GetAllItemDTLByFilter(4, "APP", c.FamilyId.ToString(), c.SegmentId, c.CategoryId, c.UserId).Count);
            // A segment id that matches nothing empties the list.
            Assert.Empty(db.GetAllItemDTLByFilter(4, "APP", c.FamilyId.ToString(), c.SegmentId + 1000000, null, c.UserId));
            // No user (all plants) or no area (all of the level) is no filter.
            Assert.Equal(2, db.GetAllItemDTLByFilter(4, "APP", c.FamilyId.ToString(), null, null, null).Count);
            // With a null area, level 4 under the user gives every part of the level, and the
            // catalogue's two parts are the only ones that show.
            Assert.Equal(2, db.GetAllItemDTLByFilter(4, "ITEMGROUP", null, c.UserId).Count);

            // The price list holds the active parts of the user's plant.
            Assert.Equal(new[] { c.A.PART_ID, c.B.PART_ID }, db.GetAllItemPriceList_API(c.SegmentId, null, null, c.UserId).Select(p => p.PART_ID));
            // Category plus A's part id leaves only A, carrying the MRP of 100 loaded by the sync.
            Assert.Equal(100m, db.GetAllItemPriceList_API(null, c.CategoryId, c.A.PART_ID, c.UserId).Single().MRP);
        }

        [Fact]
        public void InvoicePartsAreOfferedUntilAComplaintNamesThem()
        {
            var c = new Catalogue();
            // The invoice belongs to the dealer of the catalogue's user.
            int dealerId = (int)Sql($"select dealer_id from dbo.adm_user where user_id = {c.UserId}");
            int invoiceId = (int)Sql($"insert into dbo.invoice_hdr (dealerid, invoicenumber) values ({dealerId}, '{c.Code}') returning invoice_id");
            // One line names part A by id with quantity 5. The other has no part id yet, and the
            // next step sets its SAP number.
            Sql($"insert into dbo.invoice_dtl (invoice_id, partid, totalquantity) values ({invoiceId}, {c.A.PART_ID}, 5), ({invoiceId}, null, 2)");
            // The second line is tied to B only through its SAP part number. The next assertion
            // shows it still resolves to B.
            Sql($"update dbo.invoice_dtl set sappartnumber = '{c.B.SAP_PARTNUMBER}' where invoice_id = {invoiceId} and partid is null");
            var db = new ItemGroupMasterDB();
            Assert.Equal(new[] { c.A.PART_ID, c.B.PART_ID }, db.GetAllPartByInvoiceid(invoiceId.ToString(), dealerId, 1, c.UserId).Select(p => p.PART_ID));
            // A different dealer id yields no parts for the same invoice.
            Assert.Empty(db.GetAllPartByInvoiceid(invoiceId.ToString(), dealerId + 1, 1, c.UserId));

            // The complaint has ctypeid 1 and is on this invoice.
            int complaintId = (int)Sql($"insert into dbo.complaint_hdr (dealerid, ctypeid, invoiceid, complaintstatus) values ({dealerId}, 1, {invoiceId}, 1) returning complaintid");
            Sql($"insert into dbo.complaint_dtl (complaintid, partid, rating, invoice_id) values ({complaintId}, {c.A.PART_ID}, 1, {invoiceId})");
            // Once the complaint detail names A, a call with 1 as the third argument offers only
            // B.
            Assert.Equal(c.B.PART_ID, db.GetAllPartByInvoiceid(invoiceId.ToString(), dealerId, 1, c.UserId).Single().PART_ID);
            // With 2 as the third argument, the complaint of type 1 hides nothing and both parts
            // come back.
            Assert.Equal(2, db.GetAllPartByInvoiceid(invoiceId.ToString(), dealerId, 2, c.UserId).Count);
        }
    }
}
