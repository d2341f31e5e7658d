/*
 * Reads and writes sales scheme data: a header, dealer and item details, quantity slabs, and
 * item-group and party-group mappings. Saving a scheme is a single stored procedure call. Each
 * part goes in as a table-valued parameter built from the caller's lists, and the scheme number
 * comes back through an output parameter. Header updates and the lookups go through the generic
 * repository, and one static AutoMapper instance converts between database entities and business
 * objects. Each method opens and disposes its own unit of work, so calls share no connection or
 * tracked entity and need no particular order.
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

namespace DataAccess.Entities
{
    /// <summary>
    /// Implements ISchemeApplicatorDB and has no instance fields. The static mapper is the only
    /// state, and every instance and call shares it.
    /// </summary>
    public class SchemeApplicatorDB : ISchemeApplicatorDB
    {
        // create mapper object
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Add Scheme record in database(Header, Dealer, slab detail, item detail)
        /// </summary>
        /// <param name="SCHEMEHDR">The scheme information</param>
        /// <param name="SCHEMEDEALERDTL">The  scheme detail list</param>
        /// <returns></returns>
        public string AddSchemeApplicator(SchemeHDRMaster SCHEMEHDR, List<SchemePartyDetailMaster> SCHEMEDEALERDTL, List<SchemeItemDetailMaster> SCHEMEITEMDTL, List<SchemeSlabDetailMaster> SCHEMESLABDTL, List<SchemeItemGroupMaster> SchemeItemGroupList, List<SchemePartyGroupMaster> SchemePartyGroupList, string ActionName, int User_Id, string SchemeCode)
        {
            // The unit of work is disposed when the method returns, so the stored procedure call
            // below has to finish inside this block.
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Each DataTable becomes one table-valued parameter. Rows are filled by column
                // index, so columns are declared in the order the matching SQL table type lists
                // them.
                DataTable dtSCHEMEHDR = new DataTable();
                DataTable dtSCHEMEDEALERDTL = new DataTable();
                DataTable dtSCHEMEITEMDTL = new DataTable();
                DataTable dtSCHEMESLABDTL = new DataTable();
                DataTable dtItemGroup = new DataTable();
                DataTable dtPartyGroup = new DataTable();

                #region scheme Master
                // With a null header this table gets no columns and no rows, and it is still
                // passed as @SCHEMEHDR.
                if (SCHEMEHDR != null)
                {
                    dtSCHEMEHDR.Columns.Add("Scheme_Id", typeof(int));
                    dtSCHEMEHDR.Columns.Add("SchemeCode", typeof(string));
                    dtSCHEMEHDR.Columns.Add("SchemeName", typeof(string));
                    dtSCHEMEHDR.Columns.Add("SchemeStatus", typeof(int));
                    dtSCHEMEHDR.Columns.Add("Approve_Remarks", typeof(string));
                    dtSCHEMEHDR.Columns.Add("Apply_on_Id", typeof(int));
                    dtSCHEMEHDR.Columns.Add("From_Date", typeof(DateTime));
                    dtSCHEMEHDR.Columns.Add("To_Date", typeof(DateTime));
                    dtSCHEMEHDR.Columns.Add("IsActive", typeof(string));
                    dtSCHEMEHDR.Columns.Add("CreatedBy", typeof(string));
                    dtSCHEMEHDR.Columns.Add("CreatedOn", typeof(DateTime));
                    dtSCHEMEHDR.Columns.Add("ModifyBy", typeof(string));
                    dtSCHEMEHDR.Columns.Add("ModifyOn", typeof(DateTime));

                    // Exactly one header row is built. Indexes 0 to 12 follow the column order
                    // declared above, so adding a column means shifting every later index.
                    DataRow dr = dtSCHEMEHDR.NewRow();
                    dr[0] = SCHEMEHDR.SCHEME_ID;
                    dr[1] = SCHEMEHDR.SCHEMECODE;
                    dr[2] = SCHEMEHDR.SCHEMENAME;
                    dr[3] = SCHEMEHDR.SCHEMESTATUS;
                    dr[4] = SCHEMEHDR.APPROVE_REMARKS;
                    dr[5] = SCHEMEHDR.APPLY_ON_ID;
                    dr[6] = SCHEMEHDR.FROM_DATE;
                    dr[7] = SCHEMEHDR.TO_DATE;
                    dr[8] = SCHEMEHDR.ISACTIVE;
                    dr[9] = SCHEMEHDR.CREATEDBY;
                    dr[10] = SCHEMEHDR.CREATEDON;
                    dr[11] = SCHEMEHDR.MODIFYBY;
                    dr[12] = SCHEMEHDR.MODIFYON;

                    dtSCHEMEHDR.Rows.Add(dr);

                }
                #endregion

                #region scheme Dealer dtls
                // The dealer columns are added even when the list is empty, so an empty but
                // correctly shaped table is sent. The list itself must be non-null because foreach
                // reads it.
                dtSCHEMEDEALERDTL.Columns.Add("Scheme_ID", typeof(int));
                dtSCHEMEDEALERDTL.Columns.Add("Dealer_ID", typeof(int));
                dtSCHEMEDEALERDTL.Columns.Add("CreatedBy", typeof(string));
                dtSCHEMEDEALERDTL.Columns.Add("CreatedOn", typeof(DateTime));
                dtSCHEMEDEALERDTL.Columns.Add("ModifyBy", typeof(string));
                dtSCHEMEDEALERDTL.Columns.Add("ModifyOn", typeof(DateTime));

                foreach (SchemePartyDetailMaster objdealer in SCHEMEDEALERDTL)
                {
                    DataRow dr = dtSCHEMEDEALERDTL.NewRow();
                    dr[0] = objdealer.SCHEME_ID;
                    dr[1] = objdealer.DEALERID;
                    dr[2] = objdealer.CREATEDBY;
                    dr[3] = objdealer.CREATEDON;
                    dr[4] = objdealer.MODIFYBY;
                    // ModifyOn is stamped with the current local time when the row is built rather
                    // than taken from the incoming object, while CreatedOn keeps the caller's
                    // value.
                    dr[5] = DateTime.Now;
                    dtSCHEMEDEALERDTL.Rows.Add(dr);
                }
                #endregion

                #region scheme item dtls
                dtSCHEMEITEMDTL.Columns.Add("Scheme_ID", typeof(int));
                dtSCHEMEITEMDTL.Columns.Add("Item_ID", typeof(int));
                dtSCHEMEITEMDTL.Columns.Add("Min_Qty", typeof(int));
                dtSCHEMEITEMDTL.Columns.Add("FOC_Item_ID", typeof(int));
                dtSCHEMEITEMDTL.Columns.Add("FOC_Item_Qty", typeof(int));
                dtSCHEMEITEMDTL.Columns.Add("CreatedBy", typeof(string));
                dtSCHEMEITEMDTL.Columns.Add("CreatedOn", typeof(DateTime));
                dtSCHEMEITEMDTL.Columns.Add("ModifyBy", typeof(string));
                dtSCHEMEITEMDTL.Columns.Add("ModifyOn", typeof(DateTime));

                // SCHEMEITEMDTL must be non-null. An empty list sends a table that has columns but
                // no rows.
                foreach (SchemeItemDetailMaster objitem in SCHEMEITEMDTL)
                {
                    DataRow dr = dtSCHEMEITEMDTL.NewRow();
                    dr[0] = objitem.SCHEME_ID;
                    dr[1] = objitem.ITEM_ID;
                    // Null MIN_QTY, FOC_ITEM_ID and FOC_ITEM_QTY are sent as 0 rather than DBNull.
                    // For example, values (null, 5, null) go out as (0, 5, 0).
                    dr[2] = objitem.MIN_QTY ?? 0;
                    dr[3] = objitem.FOC_ITEM_ID ?? 0;
                    dr[4] = objitem.FOC_ITEM_QTY ?? 0;
                    dr[5] = objitem.CREATEDBY;
                    dr[6] = objitem.CREATEDON;
                    dr[7] = objitem.MODIFYBY;
                    dr[8] = DateTime.Now;
                    dtSCHEMEITEMDTL.Rows.Add(dr);
                }
                #endregion

                #region scheme slab dtls
                dtSCHEMESLABDTL.Columns.Add("Scheme_ID", typeof(int));
                dtSCHEMESLABDTL.Columns.Add("Min_Qty", typeof(int));
                dtSCHEMESLABDTL.Columns.Add("Min_Item", typeof(int));
                dtSCHEMESLABDTL.Columns.Add("X_Factor", typeof(string));
                dtSCHEMESLABDTL.Columns.Add("Discount_or_rate_Qty", typeof(decimal));
                dtSCHEMESLABDTL.Columns.Add("Remarks", typeof(string));
                dtSCHEMESLABDTL.Columns.Add("CreatedBy", typeof(string));
                dtSCHEMESLABDTL.Columns.Add("CreatedOn", typeof(DateTime));
                dtSCHEMESLABDTL.Columns.Add("ModifyBy", typeof(string));
                dtSCHEMESLABDTL.Columns.Add("ModifyOn", typeof(DateTime));

                // Slab values are copied into their columns as they stand. X_Factor travels as
                // text and Discount_or_rate_Qty as decimal.
                foreach (SchemeSlabDetailMaster objslab in SCHEMESLABDTL)
                {
                    DataRow dr = dtSCHEMESLABDTL.NewRow();
                    dr[0] = objslab.SCHEME_ID;
                    dr[1] = objslab.MIN_QTY;
                    dr[2] = objslab.MIN_ITEM;
                    dr[3] = objslab.X_FACTOR;
                    dr[4] = objslab.DISCOUNT_RATE_OR_QTY;
                    dr[5] = objslab.REMARKS;
                    dr[6] = objslab.CREATEDBY;
                    dr[7] = objslab.CREATEDON;
                    dr[8] = objslab.MODIFYBY;
                    dr[9] = DateTime.Now;
                    dtSCHEMESLABDTL.Rows.Add(dr);
                }
                #endregion

                #region Scheme ItemGroup

                dtItemGroup.Columns.Add("SCHEME_ID", typeof(int));
                dtItemGroup.Columns.Add("ITEMGROUP_ID", typeof(int));
                dtItemGroup.Columns.Add("CREATEDBY", typeof(string));
                dtItemGroup.Columns.Add("CREATEDON", typeof(DateTime));
                dtItemGroup.Columns.Add("MODIFYBY", typeof(string));
                dtItemGroup.Columns.Add("MODIFYON", typeof(DateTime));
                // Count is read directly, so SchemeItemGroupList must be non-null. With zero
                // entries the loop is skipped and the table goes out with columns but no rows.
                if (SchemeItemGroupList.Count > 0)
                {
                    foreach (var objitemgroup in SchemeItemGroupList)
                    {
                        DataRow dr = dtItemGroup.NewRow();
                        dr[0] = objitemgroup.SCHEME_ID;
                        dr[1] = objitemgroup.ITEMGROUP_ID;
                        dr[2] = objitemgroup.CREATEDBY;
                        // Both CREATEDON and MODIFYON are set to the current time here, unlike the
                        // dealer, item and slab rows, which keep the caller's CreatedOn.
                        dr[3] = DateTime.Now;
                        dr[4] = objitemgroup.MODIFYBY;
                        dr[5] = DateTime.Now;
                        dtItemGroup.Rows.Add(dr);
                    }

                }

                #endregion

                #region Scheme PartyGroup

                dtPartyGroup.Columns.Add("SCHEME_ID", typeof(int));
                dtPartyGroup.Columns.Add("PARTYGROUP_ID", typeof(int));
                dtPartyGroup.Columns.Add("CREATEDBY", typeof(string));
                dtPartyGroup.Columns.Add("CREATEDON", typeof(DateTime));
                dtPartyGroup.Columns.Add("MODIFYBY", typeof(string));
                dtPartyGroup.Columns.Add("MODIFYON", typeof(DateTime));
                // Same rules as the item-group table: the list must be non-null, an empty list
                // yields an empty table, and both timestamps are set to now.
                if (SchemePartyGroupList.Count > 0)
                {
                    foreach (var objpartygroup in SchemePartyGroupList)
                    {
                        DataRow dr = dtPartyGroup.NewRow();
                        dr[0] = objpartygroup.SCHEME_ID;
                        dr[1] = objpartygroup.PARTYGROUP_ID;
                        dr[2] = objpartygroup.CREATEDBY;
                        dr[3] = DateTime.Now;
                        dr[4] = objpartygroup.MODIFYBY;
                        dr[5] = DateTime.Now;
                        dtPartyGroup.Rows.Add(dr);
                    }

                }

                #endregion

                // Declared as a VarChar(20) output so the procedure can hand the scheme number
                // back to this method.
                SqlParameter p1 = new SqlParameter("@SCHEMENO", SqlDbType.VarChar, 20);
                p1.Direction = ParameterDirection.Output;

                // Each structured parameter names its SQL table type through TypeName. That type
                // must exist in the database with columns in the same order as its DataTable.
                SqlParameter sqlSCHEMEHDR = new SqlParameter("@SCHEMEHDR", SqlDbType.Structured);
                sqlSCHEMEHDR.TypeName = "[dbo].[SCHEMEHDR]";
                sqlSCHEMEHDR.Value = dtSCHEMEHDR;

                SqlParameter sqlSCHEMESLABDTL = new SqlParameter("@SCHEMESLABDTL", SqlDbType.Structured);
                sqlSCHEMESLABDTL.TypeName = "[dbo].[SCHEMESLABDTL]";
                sqlSCHEMESLABDTL.Value = dtSCHEMESLABDTL;

                SqlParameter sqlSCHEMEDEALERDTL = new SqlParameter("@SCHEMEDEALERDTL", SqlDbType.Structured);
                sqlSCHEMEDEALERDTL.TypeName = "[dbo].[SCHEMEDEALERDTL]";
                sqlSCHEMEDEALERDTL.Value = dtSCHEMEDEALERDTL;

                SqlParameter sqlSCHEMEITEMDTL = new SqlParameter("@SCHEMEITEMDTL", SqlDbType.Structured);
                sqlSCHEMEITEMDTL.TypeName = "[dbo].[SCHEMEITEMDTL]";
                sqlSCHEMEITEMDTL.Value = dtSCHEMEITEMDTL;

                SqlParameter ItemGroupMapping = new SqlParameter("@SCHEMEITEMGROUPMAPPING", SqlDbType.Structured);
                ItemGroupMapping.TypeName = "[dbo].[SCHEMEITEMGROUPMAPPING]";
                ItemGroupMapping.Value = dtItemGroup;

                SqlParameter PartyGroupMapping = new SqlParameter("@SCHEMEPARTYGROUPMAPPING", SqlDbType.Structured);
                PartyGroupMapping.TypeName = "[dbo].[SCHEMEPARTYGROUPMAPPING]";
                PartyGroupMapping.Value = dtPartyGroup;

                // The EXEC text passes arguments by position, so their order must match the
                // procedure's declared parameter list. The SqlParameter objects that follow only
                // supply values by name. ActionName and User_Id are passed through unchanged.
                var results = uow.ExecuteSqlForStringReturn("USP_SCHEME_INSERTUPDATE @ACTIONNAME, @USERID, @SCHEMEHDR, @SCHEMESLABDTL, @SCHEMEDEALERDTL, @SCHEMEITEMDTL,@SCHEMEITEMGROUPMAPPING,@SCHEMEPARTYGROUPMAPPING, @SCHEMENO OUTPUT",
                    new SqlParameter("@ACTIONNAME", ActionName),
                    new SqlParameter("@USERID", User_Id),
                    sqlSCHEMEHDR, sqlSCHEMESLABDTL, sqlSCHEMEDEALERDTL, sqlSCHEMEITEMDTL, ItemGroupMapping, PartyGroupMapping, p1);

                // The scheme number is looked up in the result by the output parameter's name and
                // becomes the method's return value.
                return results["@SCHEMENO"];
            }
        }

        /// <summary>
        /// Update Scheme Map record in database(Header)
        /// </summary>
        /// <param name="schemehdr">The scheme hdr information</param>
        /// <returns></returns>
        public void UpdateScheme(SchemeHDRMaster schemehdr)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The business object is converted to a SCHEME_HDR entity and marked for update.
                // Nothing is written until Save runs on the same unit of work.
                SCHEME_HDR sCHEMEHDR = mapper.Map<SchemeHDRMaster, SCHEME_HDR>(schemehdr);
                uow.Repository<SCHEME_HDR>().Update(sCHEMEHDR);
                uow.Save();
            }
        }

        /// <summary>
        /// Search Scheme header by scheme Id
        /// </summary>
        /// <param name="Scheme_Id">The scheme Id</param>
        /// <returns></returns>
        public SchemeHDRMaster GetBySchemHDRId(int Scheme_Id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Looks up the header by its id through the repository and converts the entity to
                // the business type.
                SCHEME_HDR schemehdr = uow.Repository<SCHEME_HDR>().GetById(Scheme_Id);
                return mapper.Map<SCHEME_HDR, SchemeHDRMaster>(schemehdr);
            }
        }

        /// <summary>
        /// Search Scheme party detail by scheme Id
        /// </summary>
        /// <param name="Scheme_Id">The scheme Id</param>
        /// <returns></returns>
        public List<SchemePartyDetailMaster> GetSchemePartyDetailBySchemeId(int Scheme_Id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // ToList materializes the matching rows before the using block disposes the unit
                // of work, and the mapper then converts the whole list at once.
                var schemedealerdtl = uow.Repository<SCHEME_DEALER_DTL>()
                    .GetAll()
                    .Where(m => m.SCHEME_ID == Scheme_Id).ToList();
                return mapper.Map<List<SCHEME_DEALER_DTL>, List<SchemePartyDetailMaster>>(schemedealerdtl);
            }
        }

        /// <summary>
        /// Search Scheme item detail by scheme Id
        /// </summary>
        /// <param name="Scheme_Id">The scheme Id</param>
        /// <returns></returns>
        public List<SchemeItemDetailMaster> GetSchemeItemDetailBySchemeId(int Scheme_Id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var schemeitemdtl = uow.Repository<SCHEME_ITEM_DTL>()
                    .GetAll()
                    .Where(m => m.SCHEME_ID == Scheme_Id).ToList();
                return mapper.Map<List<SCHEME_ITEM_DTL>, List<SchemeItemDetailMaster>>(schemeitemdtl);
            }
        }

        /// <summary>
        /// Search Scheme slab detail by scheme Id
        /// </summary>
        /// <param name="Scheme_Id">The scheme Id</param>
        /// <returns></returns>
        public List<SchemeSlabDetailMaster> GetSchemeSlabDetailBySchemeId(int Scheme_Id)
        {
            List<SchemeSlabDetailMaster> schemeslablist = null;
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Each entity is wrapped in an anonymous object and then mapped one at a time into
                // the list. If no slab belongs to the scheme, an empty list is returned, never
                // null, because the list is created before the loop.
                var schemeslabdtl = uow.Repository<SCHEME_SLAB_DTL>()
                    .GetAll()
                    .Where(m => m.SCHEME_ID == Scheme_Id)
                    .Select(SchemeSlabDetail => new
                    {
                        SchemeSlabDetailList = SchemeSlabDetail
                    }).ToList();
                schemeslablist = new List<SchemeSlabDetailMaster>();
                foreach (var item in schemeslabdtl)
                {
                    var slabdetail = mapper.Map<SCHEME_SLAB_DTL, SchemeSlabDetailMaster>(item.SchemeSlabDetailList);
                    schemeslablist.Add(slabdetail);
                }
                return schemeslablist;
            }
        }

        /// <summary>
        /// Is Dealer availble
        /// </summary>
        /// <param name="DealerIds">The Dealer Ids</param>
        /// <returns></returns>

        public DataTable CheckDealerPartExist(int ApplyonId, string DealerIds, string ItemIds)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Runs CHECK_PART_AVAILABLITY with the apply-on id and with the dealer and item
                // ids passed as strings. The procedure's result set is returned as a DataTable for
                // the caller to inspect.
                return uow.GetDataTableByExecuteSql("CHECK_PART_AVAILABLITY", new SqlParameter("@APPLY_ON_ID", ApplyonId), new SqlParameter("@DealerCodeTXT", DealerIds), new SqlParameter("@PART_IDTXT", ItemIds));
            }
        }

        /// <summary>
        /// Returns the item-group mappings stored for one scheme. An id with no mappings gives an
        /// empty list.
        /// </summary>
        public List<SchemeItemGroupMaster> GetSchemeItemGroupList(int schemeId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var itemgroupdtl = uow.Repository<SCHEME_ITEMGROUP_MAPPING>()
                    .GetAll()
                    .Where(m => m.SCHEME_ID == schemeId).ToList();
                return mapper.Map<List<SCHEME_ITEMGROUP_MAPPING>, List<SchemeItemGroupMaster>>(itemgroupdtl);
            }
        }

        /// <summary>
        /// Same lookup as GetSchemeItemGroupList, but for party-group mappings.
        /// </summary>
        public List<SchemePartyGroupMaster> GetSchemePartyGroupList(int schemeId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var partygroupdtl = uow.Repository<SCHEME_PARTYGROUP_MAPPING>()
                    .GetAll()
                    .Where(m => m.SCHEME_ID == schemeId).ToList();
                return mapper.Map<List<SCHEME_PARTYGROUP_MAPPING>, List<SchemePartyGroupMaster>>(partygroupdtl);
            }
        }

        /// <summary>
        /// Get All Scheme record list
        /// </summary>
        /// <returns></returns>
        public List<SchemeHDRMaster> GetAllSchemeHDRList(int ScreenNo, int User_Id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Rows from USP_Scheme_GetSchemeListByScreenNo are read straight into
                // SchemeHDRMaster without the mapper. The screen number and user id are passed
                // through to the procedure.
                return uow.Repository<SchemeHDRMaster>().GetEntityByExecuteSql("USP_Scheme_GetSchemeListByScreenNo @ScreenNo,@UserID", new SqlParameter("@ScreenNo", ScreenNo), new SqlParameter("@UserID", User_Id)).ToList();
            }
        }

        /// <summary>
        /// Get Scheme record list of a dealer
        /// </summary>
        /// <param name="DealerId">The dealer id</param>
        /// <param name="datafor">the convertion type</param>
        /// <returns></returns>
        public List<SchemeHDRMaster> GetSchemeHDRListByDealerId(int DealerId, string datafor = "")
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // This query is used only inside the filter below. A header is kept when any of
                // the dealer's detail rows has the same SCHEME_ID, so a scheme linked to the
                // dealer more than once still appears once.
                var schemedealerdtl = uow.Repository<SCHEME_DEALER_DTL>().GetAll().Where(m => m.DEALERID == DealerId);
                var schemehdr = uow.Repository<SCHEME_HDR>()
                    .GetAll()
                    .Where(m => schemedealerdtl.Any(d => d.SCHEME_ID == m.SCHEME_ID)).ToList();
                return mapper.Map<List<SCHEME_HDR>, List<SchemeHDRMaster>>(schemehdr);
            }
        }

        /// <summary>
        /// GetAllSchemeApplyList
        /// </summary>
        /// <returns></returns>
        public List<SchemeApplyMaster> GetAllSchemeApplyList(string Status)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // A null or empty Status makes the condition compare ISACTIVE with itself, which
                // drops the status filter. Otherwise only rows whose ISACTIVE equals Status are
                // returned.
                List<SCHEME_APPLICABLE_ON> schemehdr = uow.Repository<SCHEME_APPLICABLE_ON>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(Status) ? m.ISACTIVE : Status)).ToList();
                return mapper.Map<List<SCHEME_APPLICABLE_ON>, List<SchemeApplyMaster>>(schemehdr);
            }
        }

        /// <summary>
        /// Getting the line discount information
        /// </summary>
        /// <param name="PARTID">the part id</param>
        /// <param name="FROMID">The from id</param>
        /// <param name="PROSPECTTYPRID">the brand id</param>
        /// <param name="PARTQTY">the part quantity</param>
        /// <param name="dataFor">the convertion type</param>
        /// <returns></returns>
        public SalesOrderDetailMaster GetItemLineDiscount(int PARTID, int FROMID, int PROSPECTTYPRID, float PARTQTY, string dataFor = "")
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The procedure's rows are read into SalesOrderDetailMaster and only the first is
                // kept. When the procedure returns no rows, the method returns null.
                return uow.Repository<SalesOrderDetailMaster>().GetEntityByExecuteSql("USP_PO_GETDISCOUNTRATEITEMWISE  @PARTID, @FROMID, @PROSPECTTYPRID,@PARTQTY,@DATAFOR"
                    , new SqlParameter("@PARTID", PARTID)
                    , new SqlParameter("@FROMID", FROMID)
                    , new SqlParameter("@PROSPECTTYPRID", PROSPECTTYPRID)
                    , new SqlParameter("@PARTQTY", PARTQTY)
                    , new SqlParameter("@DATAFOR", dataFor)
                    ).FirstOrDefault();
            }
        }


        /// <summary>
        /// Returns true when a header with a different SCHEME_ID already has exactly this name, and
        /// false when no such header exists. Passing the scheme's own id lets an existing scheme
        /// keep its name. For example, with schemeId 0, any header bearing the name gives true.
        /// </summary>
        public bool IsSchemeNameAllow(string schemename, int schemeId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SCHEME_HDR schemehdr = uow.Repository<SCHEME_HDR>().GetAll().Where(m => m.SCHEMENAME == schemename && m.SCHEME_ID != schemeId).FirstOrDefault();
                bool result = false;
                if (schemehdr != null)
                {
                    result = true;
                }
                return result;
            }
        }



    }

}
