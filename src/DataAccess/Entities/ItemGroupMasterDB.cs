/*
 * Stores and reads item groups, each a header row with detail rows, and serves the part lookups
 * and stored-procedure queries used alongside them. Every public method opens its own unit of work
 * in a using block and ends its query with ToList before that block ends. The only state shared
 * between calls is the static mapper. Writes become durable on a single Save at the end of each
 * method. AutoMapper converts between database entities and business objects in both directions.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace DataAccess.Entities
{
    public class ItemGroupMasterDB: IItemGroupMasterDB
    {
        /// <summary>
        /// Static, so every instance shares one mapper, read once from
        /// MapperSetting.Current.Setting when the type is first used.
        /// </summary>
        static IMapper mapper = MapperSetting.Current.Setting;
        public string AddItemGroupDetail(ItemGroupMaster itemGroupMaster, List<ItemGroupDetailMaster> itemGroupDetail)
        {

            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // The header and its details are mapped separately.
                var result = mapper.Map<ItemGroupMaster, ITEM_GROUP_HDR>(itemGroupMaster);
                var itemGroupDtl = mapper.Map<List<ItemGroupDetailMaster>, List<ITEM_GROUP_DTL>>(itemGroupDetail);
                // The details are attached to the header's collection instead of being inserted on
                // their own, so one Insert and one Save carry both.
                result.ITEM_GROUP_DTL = itemGroupDtl;
                unitWork.Repository<ITEM_GROUP_HDR>().Insert(result);
                unitWork.Save();
                // Returns the code from the caller's object, not from the saved entity.
                return itemGroupMaster.ITEMGRPCODE;
            }

        }

        /// <summary>
        /// Always updates the header, but replaces its details only when a non-empty list is given.
        /// A null or empty list leaves the existing detail rows as they are.
        /// </summary>
        public string UpdateItemGroupDetail(ItemGroupMaster itemGroupMaster, List<ItemGroupDetailMaster> itemGroupDetail)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                var result = mapper.Map<ItemGroupMaster, ITEM_GROUP_HDR>(itemGroupMaster);
                unitWork.Repository<ITEM_GROUP_HDR>().Update(result);
                if (itemGroupDetail != null && itemGroupDetail.Count > 0)
                {
                    // The stored procedure clears the header's current detail rows first, so the
                    // new list replaces the old set instead of being added to it.
                    unitWork.ExecuteSql("usp_ITEM_GROUP_DTL_DeleteDetailByHeaderId @ItemGroupHDRId", new SqlParameter("@ItemGroupHDRId", itemGroupMaster.ITEMGRPHDR_ID));
                    var itemGroupDtl = mapper.Map<List<ItemGroupDetailMaster>, List<ITEM_GROUP_DTL>>(itemGroupDetail);
                    unitWork.Repository<ITEM_GROUP_DTL>().InsertRange(itemGroupDtl);
                }

                // The header update and the new detail rows are committed together here.
                unitWork.Save();
                return itemGroupMaster.ITEMGRPCODE;
            }
        }



        public ItemGroupMaster GetByitemGroupHDRId(int ItemGroupHDRId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                var itemGroupMaster = unitWork.Repository<ITEM_GROUP_HDR>().GetById(ItemGroupHDRId);
                var result = mapper.Map<ITEM_GROUP_HDR, ItemGroupMaster>(itemGroupMaster);
                return result;
            }
        }

        public List<ItemGroupDetailMaster> GetItemGroupDTLByitemGroupHDRId(int ItemGroupHDRId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Filters detail rows by header id and materializes them with ToList while the
                // unit of work is still open.
                var items = unitWork.Repository<ITEM_GROUP_DTL>().GetAll().Where(m => m.ITEMGRPHDR_ID == ItemGroupHDRId).ToList();
                return mapper.Map<List<ITEM_GROUP_DTL>, List<ItemGroupDetailMaster>>(items);
            }
        }

        public List<SubCategoryMaster> GetSubCategoryByproductCategoryId(int productCategoryId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Each row is wrapped in an anonymous object and then mapped one at a time. An
                // unknown category id gives an empty list.
                var lstSubCategory = unitWork.Repository<CM_SUB_CATEGORY>().GetAll().Where(pd => pd.PRODUCTCATEGORY_ID == productCategoryId).Select(p => new
                {
                    SubCategoryList = p
                }).ToList();
                var result = new List<SubCategoryMaster>();
                foreach (var item in lstSubCategory)
                {
                    var value = mapper.Map<CM_SUB_CATEGORY, SubCategoryMaster>(item.SubCategoryList);
                    result.Add(value);
                }
                return result;
            }
        }

        public List<PartFamilyMaster> GetPartFamilyBysubCategoryId(int subCategoryId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Same pattern as the sub-category lookup, keyed on SUBCATEGORY_ID.
                var lstPartFamily = unitWork.Repository<CM_PART_FAMILY>().GetAll().Where(pd => pd.SUBCATEGORY_ID == subCategoryId).Select(p => new
                {
                    PartFamiyList = p
                }).ToList();
                var result = new List<PartFamilyMaster>();
                foreach (var item in lstPartFamily)
                {
                    var value = mapper.Map<CM_PART_FAMILY, PartFamilyMaster>(item.PartFamiyList);
                    result.Add(value);
                }
                return result;
            }
        }

        public List<PartMaster> GetPartBypartFamilyId(int PartFamilyId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Same pattern, keyed on PARTFAMILY_ID.
                var lstPart = unitWork.Repository<PA_PART>().GetAll().Where(pd => pd.PARTFAMILY_ID == PartFamilyId).Select(p => new
                {
                    PartList = p
                }).ToList();
                var result = new List<PartMaster>();
                foreach (var item in lstPart)
                {
                    var value = mapper.Map<PA_PART, PartMaster>(item.PartList);
                    result.Add(value);
                }
                return result;
            }
        }

        public List<PartMaster> GetItemList(int? SegmentId, int? ProductCategoryId, int? SubCategoryId, int? PartFamilyId, int? PartId, int? GroupId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Each filter left null is sent as DBNull, so the procedure receives SQL NULL. The
                // cast to object is needed because int? and DBNull have no common type for ??.
                return unitWork.Repository<PartMaster>().GetEntityByExecuteSql("SP_PA_PART_GetAllPart @SegmentId,@ProductCategoryId,@SubCategoryId,@PartFamilyId,@PartId,@GroupId", new SqlParameter("@SegmentId", (object)SegmentId ?? DBNull.Value), new SqlParameter("@ProductCategoryId", (object)ProductCategoryId ?? DBNull.Value), new SqlParameter("@SubCategoryId", (object)SubCategoryId ?? DBNull.Value), new SqlParameter("@PartFamilyId", (object)PartFamilyId ?? DBNull.Value), new SqlParameter("@PartId", (object)PartId ?? DBNull.Value), new SqlParameter("@GroupId", (object)GroupId ?? DBNull.Value)).ToList();
            }
        }

        public int GetItemsbyItemGroupIds(string ItemGroupIds)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {

                // Expects comma-separated integers, for example "3,7" becomes [3,7]. int.Parse
                // throws on an empty entry, such as one caused by a trailing comma.
                List<int> uids = ItemGroupIds.Split(',').Select(int.Parse).ToList();
                // Counts active detail rows, not distinct parts. The ISACTIVE filter is part of
                // the query, then every active row is loaded and the id match is done in memory.
                int qty = unitWork.Repository<ITEM_GROUP_DTL>().GetAll().Where(m => m.ISACTIVE == "Y").ToList().Where(t => uids.Contains(t.ITEMGRPHDR_ID)).Count();
                return qty;
            }
        }
        public int GetItemqtybyItemGroupIds(string ItemGroupIds)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {

                List<int> uids = ItemGroupIds.Split(',').Select(int.Parse).ToList();
                // Sums MIN_QTY over the active details of the listed groups. Grouping by header
                // and summing each group gives the same total as a flat sum. For example, group 3
                // with 2 and 5 plus group 7 with 4 returns 11 for "3,7".
                int qty = Convert.ToInt32(unitWork.Repository<ITEM_GROUP_DTL>().GetAll().Where(t => uids.Contains(t.ITEMGRPHDR_ID) && t.ISACTIVE == "Y").ToList().GroupBy(x => x.ITEMGRPHDR_ID).Sum(n => n.Sum(m => m.MIN_QTY)));
                return qty;
            }
        }

        public List<ItemGroupMaster> GetAllItemGroupList(int plantid)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Returns headers for the plant whatever their status.
                var items = unitWork.Repository<ITEM_GROUP_HDR>().GetAll().Where(m => m.PLANTID == plantid).ToList();
                return mapper.Map<List<ITEM_GROUP_HDR>, List<ItemGroupMaster>>(items);

            }
        }


        public List<PartFamilyMaster> GetAllPartFamilyByStatus(string status)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // A null or empty status makes the predicate compare ISACTIVE with itself, which
                // turns the status filter off. Any other value returns only rows with that exact
                // status.
                var items = unitWork.Repository<CM_PART_FAMILY>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_PART_FAMILY>, List<PartFamilyMaster>>(items);

            }
        }
        public List<PartMaster> GetAllPartByStatus(string status)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Same optional status filter as for part families.
                var items = unitWork.Repository<PA_PART>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<PA_PART>, List<PartMaster>>(items);

            }
        }
        public List<SubCategoryMaster> GetAllSubCategoryByStatus(string status)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Same optional status filter as for part families.
                var items = unitWork.Repository<CM_SUB_CATEGORY>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_SUB_CATEGORY>, List<SubCategoryMaster>>(items);

            }
        }

        public List<ItemGroupMaster> GetAllExistingItemGroupList(int ItemGroupHDR_Id)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Returns every active header except the one given. An id that matches no header
                // returns all active headers.
                var items = unitWork.Repository<ITEM_GROUP_HDR>().GetAll().Where(m => m.ITEMGRPHDR_ID != ItemGroupHDR_Id && m.ISACTIVE == "Y").ToList();
                return mapper.Map<List<ITEM_GROUP_HDR>, List<ItemGroupMaster>>(items);

            }
        }


        public List<ItemGroupMaster> GetAllItemGroupByStatus(string status)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {

                // Unlike the methods above, a null or empty status is compared directly and is not
                // treated as "any".
                var items = unitWork.Repository<ITEM_GROUP_HDR>().GetAll().Where(m => m.ISACTIVE == status).ToList();
                return mapper.Map<List<ITEM_GROUP_HDR>, List<ItemGroupMaster>>(items);

            }
        }

        public List<Common_UserArea> GetAllItemDTLByFilter(int TypeId, string PageName, string data, int UserId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                List<Common_UserArea> result = new List<Common_UserArea>();

                // Only the area value may be null, and it is sent as DBNull. The other three
                // parameters are always passed.
                result = unitWork.Repository<Common_UserArea>().GetEntityByExecuteSql("USP_GETITEMGROUPBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID", new SqlParameter("@AREATYPE", TypeId), new SqlParameter("@DATAFOR", PageName), new SqlParameter("@AREAID", (object)data ?? DBNull.Value), new SqlParameter("@USERID", UserId)).ToList();

                return result;
            }
        }

        public List<ItemGroupDetailMaster> GetAllItemDTLByFilterid(int TypeId, string PageName, string data, int userid)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                List<ItemGroupDetailMaster> result = new List<ItemGroupDetailMaster>();
                try
                {
                    // Calls the same procedure as GetAllItemDTLByFilter but maps its rows to
                    // ItemGroupDetailMaster. The catch rethrows with throw, keeping the original
                    // stack trace.
                    result = unitWork.Repository<ItemGroupDetailMaster>().GetEntityByExecuteSql("USP_GETITEMGROUPBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID", new SqlParameter("@AREATYPE", TypeId), new SqlParameter("@DATAFOR", PageName), new SqlParameter("@AREAID", (object)data ?? DBNull.Value), new SqlParameter("@USERID", userid)).ToList();
                    return result;
                }
                catch (Exception)
                {
                    throw;
                }


            }
        }

        public bool IsItemGrpExist(string itemgroupname)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // The name must match exactly.
                var itemgrp = unitWork.Repository<ITEM_GROUP_HDR>().GetAll().Where(m => m.ITEMGRPNAME == itemgroupname).FirstOrDefault();
                // The result is inverted from what the name suggests: it returns false when a
                // header with this name exists and true when none does.
                bool isexist = true;
                if (itemgrp != null)
                {
                    isexist = false;
                }
                return isexist;
            }
        }

        public List<PartMaster> GetAllPartByInvoiceid(string InvoiceId, int DealerId, int CTYPEID, int UserId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // All four values are passed as given, with no DBNull substitution.
                return unitWork.Repository<PartMaster>().GetEntityByExecuteSql("USP_COMPLAINT_GETPARTDETAIL @INVOICEID, @DEALERID, @CTYPEID, @USERID", new SqlParameter("@INVOICEID", InvoiceId), new SqlParameter("@DEALERID", DealerId), new SqlParameter("@CTYPEID", CTYPEID), new SqlParameter("@USERID", UserId)).ToList();
            }
        }

        public List<Common_UserArea> GetAllItemDTLByFilter(int TypeId, string PageName, string data, int? SegmentId, int? CetagoryId, int? userId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                List<Common_UserArea> result = new List<Common_UserArea>();
                // Segment and category are declared as VarChar, so the numbers reach the procedure
                // as text, or as NULL when absent. In this overload userId is nullable as well.
                SqlParameter SEGMENTID = new SqlParameter("@SEGMENTID", System.Data.SqlDbType.VarChar);
                SEGMENTID.Value = (object)SegmentId ?? DBNull.Value;

                SqlParameter CATEGORYID = new SqlParameter("@CATEGORYID", System.Data.SqlDbType.VarChar);
                CATEGORYID.Value = (object)CetagoryId ?? DBNull.Value;
                result = unitWork.Repository<Common_UserArea>().GetEntityByExecuteSql("USP_API_GETITEMBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@SEGMENTID,@CATEGORYID,@USERID", new SqlParameter("@AREATYPE", TypeId), new SqlParameter("@DATAFOR", PageName), new SqlParameter("@AREAID", (object)data ?? DBNull.Value), SEGMENTID, CATEGORYID, new SqlParameter("@USERID", (object)userId ?? DBNull.Value)).ToList();

                return result;
            }
        }

        public List<PartMaster> GetAllItemPriceList_API(int? segmentId, int? cetagoryId, int? partId, int? userId)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // Segment, category and part are sent as VarChar and the user as Int. A missing
                // value becomes DBNull.
                SqlParameter SEGMENTID = new SqlParameter("@SEGMENTID", System.Data.SqlDbType.VarChar);
                SEGMENTID.Value = (object)segmentId ?? DBNull.Value;

                SqlParameter CATEGORYID = new SqlParameter("@CATEGORYID", System.Data.SqlDbType.VarChar);
                CATEGORYID.Value = (object)cetagoryId ?? DBNull.Value;

                SqlParameter PARTID = new SqlParameter("@PARTID", System.Data.SqlDbType.VarChar);
                PARTID.Value = (object)partId ?? DBNull.Value;

                SqlParameter USERID = new SqlParameter("@USERID", System.Data.SqlDbType.Int);
                USERID.Value = (object)userId ?? DBNull.Value;



                return unitWork.Repository<PartMaster>().GetEntityByExecuteSql("USP_API_GETITEMPRISELIST @SEGMENTID,@CATEGORYID,@PARTID,@USERID", SEGMENTID, CATEGORYID, PARTID, USERID).ToList();
            }
        }

    }
}
