/*
 * Reads and writes sales orders, their line items, delivery schedules and cart lines, mostly by
 * calling stored procedures and partly through LINQ over entity repositories. Each method opens
 * its own UnitOfWork in a using block and disposes it before returning, so calls share no
 * connection or tracked state. The only shared member is the static AutoMapper mapper, which
 * converts between PO_HDR, PO_CART and PO_SCHEDULE_DTL entities and their business objects. Writes
 * that carry many rows are packed into DataTables and sent as SQL table-valued parameters. Output
 * parameters come back as strings in a dictionary keyed by parameter name.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Data.SqlTypes;
using System.Data.Entity;

namespace DataAccess.Entities
{
    /// <summary>
    /// Implements ISalesOrderDB; apart from the static mapper it holds no fields, so methods can be
    /// called in any order and from separate requests.
    /// </summary>
    public class SalesOrderDB : ISalesOrderDB
    {
        /// <summary>
        /// Read once, when the class is first used, from MapperSetting.Current.Setting; every
        /// entity-to-business-object conversion in this class goes through it.
        /// </summary>
        private static IMapper mapper = DataAccess.Generic.MapperSetting.Current.Setting;

        public List<SalesOrderMaster> GetAllSalesOrderByCreatedId(int CreatedId)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // ToList reads all rows while the unit of work is still open; returning the lazy
                // sequence would leave it to be enumerated after disposal.
                return unitOfWork.Repository<SalesOrderMaster>().GetEntityByExecuteSql("USP_PO_GETALLSALESORDERBYUSERID @USERID", new SqlParameter("@USERID", CreatedId)).ToList();
            }
        }
        /// <summary>
        /// Same pattern with no parameters: returns whatever rows USP_PO_GETALLPENDINGORDER
        /// produces.
        /// </summary>
        public List<SalesOrderMaster> GetAllPendingOrder()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<SalesOrderMaster>().GetEntityByExecuteSql("USP_PO_GETALLPENDINGORDER").ToList();
            }
        }

        public string insertSalesOrder(SalesOrderMaster salesOrderMaster, List<SalesOrderDetailMaster> salesOrderDetailMasterList)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                // Both tables are created even when an argument is null; a null argument leaves
                // its table with no columns and no rows.
                DataTable tblpoHDR = new System.Data.DataTable();
                DataTable tblpodtl = new DataTable();

                #region Add_column_PO_HDR
                if (salesOrderMaster != null)
                {
                    // Table-valued parameters are matched to the SQL table type by column
                    // position, so the order of these Add calls must match [dbo].[POHDR] and the
                    // indexes assigned below.
                    tblpoHDR.Columns.Add("PO_HDR_ID", typeof(int));
                    tblpoHDR.Columns.Add("PO_TYPE_ID", typeof(int));
                    tblpoHDR.Columns.Add("PO_DATE", typeof(DateTime));
                    tblpoHDR.Columns.Add("DEALER_ADDRESS_ID", typeof(int));
                    tblpoHDR.Columns.Add("PROSPECT_TYPE_ID", typeof(int));
                    tblpoHDR.Columns.Add("PO_STATUS", typeof(int));
                    tblpoHDR.Columns.Add("FROM_ID", typeof(int));
                    tblpoHDR.Columns.Add("TO_ID", typeof(int));
                    tblpoHDR.Columns.Add("CREATED_ID", typeof(int));
                    tblpoHDR.Columns.Add("REMARKS", typeof(string));
                    tblpoHDR.Columns.Add("CREATED_DATE", typeof(DateTime));
                    tblpoHDR.Columns.Add("CREATED_BY", typeof(string));
                    tblpoHDR.Columns.Add("MODIFIED_DATE", typeof(DateTime));
                    tblpoHDR.Columns.Add("MODIFIED_BY", typeof(string));
                    DataRow dtrpoHDR = tblpoHDR.NewRow();
                    dtrpoHDR[0] = salesOrderMaster.PO_HDR_ID;
                    // Nullable ids that have no value are sent as 0, not DBNull, so the procedure
                    // sees 0 for "not set"; for example, a null DEALER_ADDRESS_ID arrives as 0.
                    dtrpoHDR[1] = salesOrderMaster.PO_TYPE_ID.HasValue ? salesOrderMaster.PO_TYPE_ID : 0;
                    // A missing PO date becomes SqlDateTime.MinValue, the earliest value a SQL
                    // Server datetime column accepts; DateTime.MinValue would be out of range for
                    // that type.
                    dtrpoHDR[2] = salesOrderMaster.PO_DATE.HasValue ? salesOrderMaster.PO_DATE : SqlDateTime.MinValue.Value;
                    dtrpoHDR[3] = salesOrderMaster.DEALER_ADDRESS_ID.HasValue ? salesOrderMaster.DEALER_ADDRESS_ID : 0;
                    dtrpoHDR[4] = salesOrderMaster.PROSPECT_TYPE_ID.HasValue ? salesOrderMaster.PROSPECT_TYPE_ID : 0;
                    // PO_STATUS, REMARKS, CREATED_DATE, CREATED_BY and MODIFIED_BY are copied as
                    // given, with no default substituted.
                    dtrpoHDR[5] = salesOrderMaster.PO_STATUS;
                    dtrpoHDR[6] = salesOrderMaster.FROM_ID.HasValue ? salesOrderMaster.FROM_ID : 0;
                    dtrpoHDR[7] = salesOrderMaster.TO_ID.HasValue ? salesOrderMaster.TO_ID : 0;
                    dtrpoHDR[8] = salesOrderMaster.CREATED_ID.HasValue ? salesOrderMaster.CREATED_ID : 0;
                    dtrpoHDR[9] = salesOrderMaster.REMARKS;
                    dtrpoHDR[10] = salesOrderMaster.CREATED_DATE;
                    dtrpoHDR[11] = salesOrderMaster.CREATED_BY;
                    // A missing modified date gets the same SQL minimum date as PO_DATE above.
                    dtrpoHDR[12] = salesOrderMaster.MODIFIED_DATE.HasValue ? salesOrderMaster.MODIFIED_DATE : SqlDateTime.MinValue.Value;
                    dtrpoHDR[13] = salesOrderMaster.MODIFIED_BY;
                    // The header table always holds at most one row; it holds none when
                    // salesOrderMaster is null.
                    tblpoHDR.Rows.Add(dtrpoHDR);

                }
                #endregion

                #region Add_column_PO_DTL
                if (salesOrderDetailMasterList != null)
                {
                    // These column positions must match [dbo].[PODTL]; DownloadSAPData builds the
                    // same shape for the same table type.
                    tblpodtl.Columns.Add("PO_DTL_ID", typeof(int));
                    tblpodtl.Columns.Add("PART_ID", typeof(int));
                    tblpodtl.Columns.Add("PART_QTY", typeof(int));
                    tblpodtl.Columns.Add("REMARKS", typeof(string));
                    tblpodtl.Columns.Add("DISPLAYORDER", typeof(int));

                    // DISPLAYORDER records each item's list position, starting at 1. Three items
                    // get 1, 2 and 3, whatever their PO_DTL_ID values.
                    int dispOrder = 1;
                    foreach (SalesOrderDetailMaster ssorderdetailmaster in salesOrderDetailMasterList)
                    {
                        DataRow dtrpodtl = tblpodtl.NewRow();
                        dtrpodtl[0] = ssorderdetailmaster.PO_DTL_ID;
                        dtrpodtl[1] = ssorderdetailmaster.PART_ID;
                        dtrpodtl[2] = ssorderdetailmaster.PART_QTY;
                        dtrpodtl[3] = ssorderdetailmaster.REMARKS;
                        dtrpodtl[4] = dispOrder;
                        tblpodtl.Rows.Add(dtrpodtl);
                        dispOrder = dispOrder + 1;
                    }
                }
                #endregion

                // Output parameters only return values when Direction is Output and the command
                // text also marks them OUTPUT. @PO_NO holds up to 30 characters.
                SqlParameter pono = new SqlParameter("@PO_NO", SqlDbType.VarChar, 30);
                pono.Direction = System.Data.ParameterDirection.Output;

                SqlParameter pohdrid = new SqlParameter("@RET_POHDRID", SqlDbType.Int);
                pohdrid.Direction = System.Data.ParameterDirection.Output;

                // A Structured parameter needs TypeName set to the SQL table type; the DataTable
                // supplies the rows.
                SqlParameter pohdr_sqlparam = new SqlParameter("@POHDR", SqlDbType.Structured);
                pohdr_sqlparam.TypeName = "[dbo].[POHDR]";
                pohdr_sqlparam.Value = tblpoHDR;

                SqlParameter podtl_sqlparam = new SqlParameter("@PODTL", SqlDbType.Structured);
                podtl_sqlparam.TypeName = "[dbo].[PODTL]";
                podtl_sqlparam.Value = tblpodtl;

                try
                {
                    // ExecuteSqlForStringReturn gives the output values back as strings in a
                    // dictionary keyed by parameter name, including the @ prefix.
                    Dictionary<string, string> outputValue = unitOfWork.ExecuteSqlForStringReturn("USP_PO_INSERT @POHDR, @PODTL, @PO_NO OUTPUT, @RET_POHDRID OUTPUT", pohdr_sqlparam, podtl_sqlparam, pono, pohdrid);
                    string poNo = outputValue["@PO_NO"];
                    string retPoHdrId = outputValue["@RET_POHDRID"];
                    // An empty id string skips the conversion, leaving the caller's PO_HDR_ID
                    // unchanged. Otherwise, for example, "57" becomes 57 on the passed-in object.
                    if (retPoHdrId != "")
                    {
                        salesOrderMaster.PO_HDR_ID = Convert.ToInt32(retPoHdrId);
                    }
                    return poNo;
                }
                catch (Exception ex)
                {
                    // Every failure in the try, whether a procedure error, a missing dictionary
                    // key or a bad number conversion, reaches the caller only as an empty order
                    // number. The exception itself is discarded.
                    return "";
                }
            }


        }
        public string deleteSalesOrderDetails(int saleOrderHdrId, int partId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter msg = new SqlParameter("@MSG", SqlDbType.VarChar, 30);
                msg.Direction = System.Data.ParameterDirection.Output;

                SqlParameter pohdr_sqlparam = new SqlParameter("@POHDRID", SqlDbType.Int);
                pohdr_sqlparam.Value = saleOrderHdrId;

                SqlParameter partid_sqlparam = new SqlParameter("@PartId", SqlDbType.Int);
                partid_sqlparam.Value = partId;

                Dictionary<string, string> outputValue = unitOfWork.ExecuteSqlForStringReturn("USP_PODTL_DELETE @POHDRID, @PARTID, @MSG OUTPUT", pohdr_sqlparam, partid_sqlparam, msg);
                string MSG = outputValue["@MSG"];
                return MSG;
            }
        }
        /// <summary>
        /// Loads the PO_HDR row by primary key and maps it to SalesOrderMaster before the unit of
        /// work is disposed.
        /// </summary>
        public SalesOrderMaster GetSalesOrdrerByID(int PO_HDR_ID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                PO_HDR pohdr = unitOfWork.Repository<PO_HDR>().GetById(PO_HDR_ID);
                SalesOrderMaster m = mapper.Map<SalesOrderMaster>(pohdr);
                return m;
            }
        }

        public List<SalesOrderDetailMaster> GetOrderDetailByOrderID(int OrderID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<SalesOrderDetailMaster>().GetEntityByExecuteSql("USP_PO_GETPODTLBYHDRID @POId", new SqlParameter("@POId", OrderID)).ToList();

            }
        }

        /// <summary>
        /// Sends a caller-built part table as the [dbo].[DISCOUNTRATEEXCEL] table type, together
        /// with dealer, address, prospect type, order id, user code and dataFor, to
        /// USP_PO_GETDISCOUNTRATEEXCEL. It returns the procedure's result sets as a DataSet.
        /// Messages come back through ErrorMsg instead of exceptions.
        /// </summary>
        public System.Data.DataSet GetOrderDetailByPartTable(System.Data.DataTable parttbl, int dealerid, int dealerAddId, int prospecttypeId, int poId, string usercode, ref string ErrorMsg, string dataFor = "")
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter @VBTypePart = new SqlParameter("@DISCOUNTRATEEXCEL", SqlDbType.Structured);
                @VBTypePart.TypeName = "[dbo].[DISCOUNTRATEEXCEL]";
                @VBTypePart.Value = parttbl;

                // A size of -1 declares the output as varchar(max), so the message is not
                // truncated.
                SqlParameter @msg = new SqlParameter("@MSG", SqlDbType.VarChar, -1);
                @msg.Direction = ParameterDirection.Output;

                // Starts as an empty DataSet, so a failed call still returns a non-null DataSet
                // with no tables.
                System.Data.DataSet dset = new System.Data.DataSet();
                try
                {
                    dset = unitOfWork.GetDataSetByExecuteSql("USP_PO_GETDISCOUNTRATEEXCEL",
                            new SqlParameter("@DealerID", dealerid),
                            new SqlParameter("@DealerAddID", dealerAddId),
                            new SqlParameter("@PROSPECTTYPEID", prospecttypeId),
                            @VBTypePart,
                            @msg,
                            new SqlParameter("@DATAFOR", dataFor),
                            new SqlParameter("@POID", poId),
                            new SqlParameter("@USERCODE", usercode));
                }
                catch (Exception ex)
                {
                    // On failure, the exception text is stored in the output parameter's Value, so
                    // the reporting code below handles procedure messages and exceptions the same
                    // way.
                    @msg.Value = ex.Message;
                }

                if (@msg != null)
                {
                    // A null Value gives string.Empty. A DBNull value would also give an empty
                    // string, because DBNull.ToString returns "".
                    if (@msg.Value != null)
                    {
                        ErrorMsg = @msg.Value.ToString();
                    }
                    else
                    {
                        ErrorMsg = string.Empty;
                    }
                }

                return dset;
            }
        }

        /// <summary>
        /// Finds the caller's open order: the first PO_HDR whose FROM_ID and PROSPECT_TYPE_ID match
        /// and whose PO_STATUS is 1. With no match, FirstOrDefault on the selected int id returns
        /// 0. There is no ordering, so which row wins among several matches is up to the database.
        /// </summary>
        public int GetPendingSalesOrdrerIdByUserId(int prospectID, int prospectTypeId)
        {
            using (IUnitOfWork context = new UnitOfWork())
            {
                int id = context.Repository<PO_HDR>().GetAll().Where(s => s.FROM_ID == prospectID && s.PROSPECT_TYPE_ID == prospectTypeId && s.PO_STATUS == 1).Select(s => s.PO_HDR_ID).FirstOrDefault();
                return id;
            }
        }

        /// <summary>
        /// Returns the order lines that USP_GETPODETAILSBYPONUMBER yields for one PO number, mapped
        /// to SAPSalesOrderMaster.
        /// </summary>
        public List<SAPSalesOrderMaster> GetSalesOrderDetailByPoNumber(string PoNumber)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<SAPSalesOrderMaster>().GetEntityByExecuteSql("USP_GETPODETAILSBYPONUMBER @PONUMBER", new SqlParameter("@PONUMBER", PoNumber)).ToList();
            }
        }

        /// <summary>
        /// Records the outcome of sending an order: finds the header by PO_NO and stores the
        /// current time, the raw msg and a status flag, then saves.
        /// </summary>
        public void UpdateSalesOrdrerByPoNumber(string PoNumber, string msg)
        {
            using (IUnitOfWork context = new UnitOfWork())
            {
                PO_HDR pohdr = context.Repository<PO_HDR>().GetAll().FirstOrDefault(m => m.PO_NO == PoNumber);
                // The check ignores case through ToUpper, so "true" or "True" sets 1. Any other
                // text, such as an error message, sets 0 and is kept in SAP_DOC_NOTE.
                if (msg.ToUpper() == "TRUE")
                {
                    pohdr.SAP_STATUS = 1;
                }
                else
                {
                    pohdr.SAP_STATUS = 0;
                }

                pohdr.SAP_ORDER_DATE = DateTime.Now;
                pohdr.SAP_DOC_NOTE = msg;
                context.Repository<PO_HDR>().Update(pohdr);
                context.Save();
            }
        }

        /// <summary>
        /// Maps the whole SalesOrderMaster to a new PO_HDR and updates it, so every mapped column
        /// takes the object's value, not only the changed ones. The catch rethrows the exception
        /// unchanged.
        /// </summary>
        public void UpdatePOHeader(SalesOrderMaster master)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    PO_HDR model = mapper.Map<PO_HDR>(master);
                    unitOfWork.Repository<PO_HDR>().Update(model);
                    unitOfWork.Save();
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the first header whose BASE_PO_NO equals OrderNumber, mapped to
        /// SalesOrderMaster.
        /// </summary>
        public SalesOrderMaster GetOrderByOrderNumber(string OrderNumber)
        {
            using (IUnitOfWork context = new UnitOfWork())
            {
                PO_HDR pohdr = context.Repository<PO_HDR>().GetAll().Where(m => m.BASE_PO_NO == OrderNumber).FirstOrDefault();
                SalesOrderMaster po = mapper.Map<SalesOrderMaster>(pohdr);
                return po;
            }
        }

        /// <summary>
        /// Returns all headers that share one base PO number. The mapper enumerates the query here,
        /// while the unit of work is still open.
        /// </summary>
        public List<SalesOrderMaster> GetOrderListByBasePoNumber(string BasePONumber)
        {
            using (IUnitOfWork context = new UnitOfWork())
            {
                IQueryable<PO_HDR> podata = context.Repository<PO_HDR>().GetAll().Where(m => m.BASE_PO_NO == BasePONumber);
                List<SalesOrderMaster> lstpo = mapper.Map<List<SalesOrderMaster>>(podata);
                return lstpo;
            }
        }

        /// <summary>
        /// Marks a dealer for re-sync and then runs the sync. Staging rows whose CUSTOMERCODE is
        /// "0000" followed by the dealer's DEALERCODE get ISSYNC set to "N", and
        /// Sync_Dealer_MasterByweb is then called with that same code. For example, dealer code
        /// "12345" matches "000012345".
        /// </summary>
        public void ExecutedealerJob(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    ADM_DEALER dealer = unitOfWork.Repository<ADM_DEALER>().GetById(id);
                    List<SAP_DEALER_STG> lstSDS = unitOfWork.Repository<SAP_DEALER_STG>().GetAll().Where(m => m.CUSTOMERCODE == "0000" + dealer.DEALERCODE).ToList();
                    foreach (SAP_DEALER_STG m in lstSDS)
                    {
                        // Each staging row is fetched again by Id, updated and saved on its own,
                        // so one change is written per loop pass before the sync procedure runs.
                        SAP_DEALER_STG sdmodel = unitOfWork.Repository<SAP_DEALER_STG>().GetById(m.Id);
                        sdmodel.ISSYNC = "N";
                        unitOfWork.Repository<SAP_DEALER_STG>().Update(sdmodel);
                        unitOfWork.Save();
                    }
                    unitOfWork.ExecuteSql("Sync_Dealer_MasterByweb @CUSTCODE", new SqlParameter("@CUSTCODE", "0000" + dealer.DEALERCODE));
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the first credit and target row that USP_GETCREDITDETAILBYDEALERID yields for
        /// the dealer, or null when it yields none.
        /// </summary>
        public DealerCreditTargetInfo GetDealerCreditTargetInfo(int DealerID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                DealerCreditTargetInfo model = unitOfWork.Repository<DealerCreditTargetInfo>().GetEntityByExecuteSql("USP_GETCREDITDETAILBYDEALERID @DEALERID", new SqlParameter("@DEALERID", DealerID)).FirstOrDefault();
                return model;
            }
        }
        /// <summary>
        /// Gets scheme discounts for an order from USP_PO_GETSCHEMEDISCOUNT. The default values (""
        /// for the strings and 0 for POID) are sent to the procedure as they are. Exceptions are
        /// rethrown unchanged.
        /// </summary>
        public List<ApplySchemeMaster> ApplySchemeOnPO(string DEALERID, string PODTL, string dataFor = "", string ISINTERNALCALL = "", int POID = 0)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    // A structured parameter of the [dbo].[PODTL] type is sent as @POTBDTL, next
                    // to the string @PODTL.
                    SqlParameter @VBTypeParts = new SqlParameter("@POTBDTL", SqlDbType.Structured);
                    @VBTypeParts.TypeName = "[dbo].[PODTL]";
                    return unitOfWork.Repository<ApplySchemeMaster>().GetEntityByExecuteSql("USP_PO_GETSCHEMEDISCOUNT @DEALERID,@PODTL,@POTBDTL,@DATAFOR,@ISINTERNALCALL,@POID",
                        new SqlParameter("@DEALERID", DEALERID), new SqlParameter("@PODTL", PODTL), @VBTypeParts, new SqlParameter("@DATAFOR", dataFor), new SqlParameter("@ISINTERNALCALL", ISINTERNALCALL), new SqlParameter("@POID", POID)).ToList();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns prospects for a user's area and prospect type from USP_GETPROSPECTBYUSERAREA;
        /// only userId and PROSPECTTYPEID are sent.
        /// </summary>
        public List<ProspectMaster> GetProspectByUserAreaAndPlantId(int userId, int PROSPECTTYPEID, string str)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<ProspectMaster>().GetEntityByExecuteSql("USP_GETPROSPECTBYUSERAREA @USERID,@PROSPECTTYPEID", new SqlParameter("@USERID", userId), new SqlParameter("@PROSPECTTYPEID", PROSPECTTYPEID)).ToList();
            }
        }

        /// <summary>
        /// Returns the parts that USP_GETDPARTSBYPLANTID lists for one plant.
        /// </summary>
        public List<PartMaster> GetPartbyUserPlant(int PLANT_ID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<PartMaster>().GetEntityByExecuteSql("USP_GETDPARTSBYPLANTID @PLANTID", new SqlParameter("@PLANTID", PLANT_ID)).ToList();
            }
        }

        /// <summary>
        /// Returns the orders from one customer and prospect type that still have a pending
        /// quantity of the given part, as computed by USP_GETORDERSOFPENDINGQTY.
        /// </summary>
        public List<SalesOrderMaster> GetOrdersOfPendingQty(int fromid, int prospectTypeId, int partId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                List<SalesOrderMaster> orders = unitOfWork.Repository<SalesOrderMaster>().GetEntityByExecuteSql("USP_GETORDERSOFPENDINGQTY @FROMID,@PROSPECTTYPEID,@PARTID",
                    new SqlParameter("@FROMID", fromid), new SqlParameter("@PROSPECTTYPEID", prospectTypeId), new SqlParameter("@PARTID", partId)).ToList();

                return orders;
            }
        }

        public List<SchemeHDRMaster> GetItemSchemesName(int pohdrid, int fromid, int prospectTypeId, int partId, float itemQty, string dataFor = "")
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                List<SchemeHDRMaster> orders = unitOfWork.Repository<SchemeHDRMaster>().GetEntityByExecuteSql("USP_GETSCHMENAMEBYPARTID @POID,@FROMID,@PROSPECTTYPEID,@PARTID,@PARTQTY,@DATAFOR",
                    new SqlParameter("@POID", pohdrid),
                    new SqlParameter("@FROMID", fromid),
                    new SqlParameter("@PROSPECTTYPEID", prospectTypeId),
                    new SqlParameter("@PARTID", partId),
                    new SqlParameter("@PARTQTY", itemQty),
                    new SqlParameter("@DATAFOR", dataFor)).ToList();

                return orders;
            }
        }

        /// <summary>
        /// Builds the same [dbo].[PODTL] table shape as insertSalesOrder and returns the result
        /// sets of USP_SAP_PART_DOWNLOAD for the dealer. The table is built before the unit of work
        /// opens. A null list sends a table with no columns.
        /// </summary>
        public DataSet DownloadSAPData(int DealerId, int DealerAdd, List<SalesOrderDetailMaster> salesOrderDetailMasterList)
        {
            DataTable tblpodtl = new DataTable();

            if (salesOrderDetailMasterList != null)
            {
                tblpodtl.Columns.Add("PO_DTL_ID", typeof(int));
                tblpodtl.Columns.Add("PART_ID", typeof(int));
                tblpodtl.Columns.Add("PART_QTY", typeof(int));
                tblpodtl.Columns.Add("REMARKS", typeof(string));
                tblpodtl.Columns.Add("DISPLAYORDER", typeof(int));

                foreach (SalesOrderDetailMaster ssorderdetailmaster in salesOrderDetailMasterList)
                {
                    DataRow dtrpodtl = tblpodtl.NewRow();
                    dtrpodtl[0] = ssorderdetailmaster.PO_DTL_ID;
                    dtrpodtl[1] = ssorderdetailmaster.PART_ID;
                    dtrpodtl[2] = ssorderdetailmaster.PART_QTY;
                    dtrpodtl[3] = ssorderdetailmaster.REMARKS;
                    // Rows.Count is read before this row is added, so the first row gets 0 + 1 =
                    // 1, and the numbers match the counter used in insertSalesOrder.
                    dtrpodtl[4] = tblpodtl.Rows.Count + 1;
                    tblpodtl.Rows.Add(dtrpodtl);
                }
            }

            SqlParameter podtl_sqlparam = new SqlParameter("@PODTL", SqlDbType.Structured);
            podtl_sqlparam.TypeName = "[dbo].[PODTL]";
            podtl_sqlparam.Value = tblpodtl;

            using (IUnitOfWork context = new UnitOfWork())
            {
                return context.GetDataSetByExecuteSql("USP_SAP_PART_DOWNLOAD", new SqlParameter("@DEALERID", DealerId), podtl_sqlparam);
            }
        }

        /// <summary>
        /// Returns the orders in the user's area, as listed by USP_GETPOBYUSERAREA.
        /// </summary>
        public List<SalesOrderMaster> GetPoByUserArea(int UserId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<SalesOrderMaster>().GetEntityByExecuteSql("USP_GETPOBYUSERAREA @USERID",
                    new SqlParameter("@USERID", UserId)).ToList();
            }
        }

        /// <summary>
        /// Adds or updates a PO_CART line in three cases. CART_ID &gt; 0 overwrites that row with
        /// the mapped object. CART_ID == 0 merges into an existing active (STATUS 1) line for the
        /// same user, customer, customer type and part, or inserts a new one. A negative CART_ID
        /// stages no change, though Save is still called.
        /// </summary>
        public void AddToCart(PoCartMaster master)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                PO_CART model = mapper.Map<PO_CART>(master);
                if (master.CART_ID > 0)
                {
                    unitOfWork.Repository<PO_CART>().Update(model);
                }
                else if (master.CART_ID != 0)
                {
                }
                else
                {
                    // The customer is matched by comparing master.fromId with CUSTOMERID; PART_ID
                    // must match too, so each part has at most one merged active line per
                    // customer.
                    PO_CART existingitem = unitOfWork.Repository<PO_CART>().GetAll().Where(m => m.USERID == master.USERID && m.CUSTOMERID == master.fromId && m.CUSTOMERTYPEID == master.CUSTOMERTYPEID && m.PARTID == master.PARTID && m.STATUS == 1).FirstOrDefault();
                    if (existingitem != null)
                    {
                        // Quantities add up on the tracked row: an existing 5 plus an incoming 3
                        // gives 8. The mapped model is not inserted in this case.
                        existingitem.QUANTITY = existingitem.QUANTITY + model.QUANTITY;
                        unitOfWork.Repository<PO_CART>().Update(existingitem);
                    }
                    else
                    {
                        unitOfWork.Repository<PO_CART>().Insert(model);
                    }
                }
                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Loads one PO_CART row by primary key and maps it to PoCartMaster.
        /// </summary>
        public PoCartMaster GetCartItemByID(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                PO_CART cart = unitOfWork.Repository<PO_CART>().GetById(id);
                PoCartMaster master = mapper.Map<PoCartMaster>(cart);
                return master;
            }
        }

        /// <summary>
        /// Returns the first cart row for the user, customer and customer type, whatever its part
        /// or STATUS.
        /// </summary>
        public PoCartMaster GetCartItemByUserCustomerId(int userId, int customerId, int customerTypeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                PO_CART cart = unitOfWork.Repository<PO_CART>().GetAll().
                    Where(m =>
                    m.USERID == userId &&
                    m.CUSTOMERID == customerId &&
                    m.CUSTOMERTYPEID == customerTypeId).FirstOrDefault();
                PoCartMaster master = mapper.Map<PoCartMaster>(cart);
                return master;
            }
        }

        /// <summary>
        /// Rebuilds the cart from order tables, not PO_CART. It takes open headers (PO_STATUS 1)
        /// created by the user for this customer and type, joins them to their PO_DTL lines and
        /// then to PA_PART. Both joins are inner joins, so a line with no matching part is left
        /// out. The query runs once, when the foreach enumerates it.
        /// </summary>
        public List<PoCartMaster> GetCartItemsByUserCustomerId(int userId, int customerId, int customerTypeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var pocart = unitOfWork.Repository<PO_HDR>().GetAll().Where(m => m.FROM_ID == customerId
                && m.PROSPECT_TYPE_ID == customerTypeId
                && m.PO_STATUS == 1
                && m.CREATED_ID == userId);
                var podtl = unitOfWork.Repository<PO_DTL>().GetAll();
                var hdrDtl = pocart.Join(podtl, pohdr => pohdr.PO_HDR_ID,
                          podtl => podtl.PO_HDR_ID,
                          (pohdr, podtl) => new { pohdr = pohdr, podtl = podtl });

                var partsdata = unitOfWork.Repository<PA_PART>().GetAll();
                var podtail = hdrDtl.Join(partsdata, podtl => podtl.podtl.PART_ID,
             (part) => part.PART_ID,
             (podtl, part) => new
             {
                 pohdr = podtl.pohdr,
                 podtail = podtl.podtl,
                 partName = part.SAP_PARTNUMBER + " : " + part.PARTDESCRIPTION,
                 mrp = part.MRP,
                 partFullName = part.PARTNUMBER,
             });
                List<PoCartMaster> lstcart = new List<PoCartMaster>();
                foreach (var pc in podtail)
                {
                    PoCartMaster cart = new PoCartMaster();
                    cart.poHdrId = pc.pohdr.PO_HDR_ID;
                    cart.mrp = pc.mrp;
                    cart.PARTID = pc.podtail.PART_ID;
                    cart.QUANTITY = pc.podtail.PART_QTY;
                    cart.USERID = pc.pohdr.CREATED_ID;
                    cart.fromId = pc.pohdr.FROM_ID;
                    // For prospect type 1 the destination is the header's DEALER_ADDRESS_ID; for
                    // any other type it is TO_ID.
                    if (pc.pohdr.PROSPECT_TYPE_ID == 1)
                    {
                        cart.toId = pc.pohdr.DEALER_ADDRESS_ID;
                    }
                    else
                    {
                        cart.toId = pc.pohdr.TO_ID;
                    }
                    cart.CUSTOMERTYPEID = pc.pohdr.PROSPECT_TYPE_ID;
                    cart.STATUS = pc.pohdr.PO_STATUS;
                    cart.CREATEDBY = pc.pohdr.CREATED_BY;
                    cart.CREATEDDATE = pc.pohdr.CREATED_DATE;
                    cart.MODIFIEDBY = pc.pohdr.MODIFIED_BY;
                    cart.MODIFIEDDATE = pc.pohdr.MODIFIED_DATE;
                    cart.partName = pc.partName;
                    cart.poDtlId = pc.podtail.PO_DTL_ID;
                    cart.partFullName = pc.partFullName;
                    lstcart.Add(cart);
                }

                return lstcart;
            }
        }

        /// <summary>
        /// Deletes active (STATUS=1) PO_CART rows that match part, user, customer and customer
        /// type, using direct SQL. The parameters bind by name, so their order in the call does not
        /// matter.
        /// </summary>
        public void RemoveCartItem(int partId, int customerId, int customerTypeId, int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                unitOfWork.ExecuteSql("DELETE FROM PO_CART WHERE PARTID=@PARTID AND USERID=@USERID AND CUSTOMERID=@CUSTOMERID AND CUSTOMERTYPEID=@CUSTOMERTYPEID AND STATUS=1",
                    new SqlParameter("@USERID", userId),
                    new SqlParameter("@CUSTOMERID", customerId),
                    new SqlParameter("@CUSTOMERTYPEID", customerTypeId),
                    new SqlParameter("@PARTID", partId));
            }
        }

        /// <summary>
        /// First() throws InvalidOperationException when no header has that PO_NO, unlike the
        /// FirstOrDefault lookups elsewhere in this class.
        /// </summary>
        public void UpdatePoAttachmentPath(string poNumber, string path)
        {
            using (IUnitOfWork context = new UnitOfWork())
            {
                PO_HDR pohdr = context.Repository<PO_HDR>().GetAll().Where(m => m.PO_NO == poNumber).First();
                pohdr.MAIL_ATTACHMENT = path;
                context.Repository<PO_HDR>().Update(pohdr);
                context.Save();
            }
        }

        /// <summary>
        /// Returns the schedule rows whose PO_HDR_ID equals poDtlId and whose PART_ID equals
        /// partid, mapped to POScheduleDtlMaster.
        /// </summary>
        public List<POScheduleDtlMaster> GetScheduleDetailofItem(int partid, int poDtlId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<PO_SCHEDULE_DTL> lstScheduleDetails = unitOfWork.Repository<PO_SCHEDULE_DTL>().GetAll().Where(m => m.PO_HDR_ID == poDtlId && m.PART_ID == partid).ToList();
                List<POScheduleDtlMaster> lstscheduleMaster = mapper.Map<List<POScheduleDtlMaster>>(lstScheduleDetails);
                return lstscheduleMaster;
            }
        }

        /// <summary>
        /// Sends the caller's schedule table as [dbo].[POSCHEDULEDTL], with part, order, MRP and
        /// discount, to USP_POSCHEDULE_INSERT. It returns "Ok" when the call completes and "Failed"
        /// on any exception; the output dictionary is not read.
        /// </summary>
        public string insertScheduleDtail(int partid, int poId, decimal mrp, decimal discount, DataTable ScheduleDetail)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter scheduledetail = new SqlParameter("@POSCHEDULEDTL", SqlDbType.Structured);
                scheduledetail.TypeName = "[dbo].[POSCHEDULEDTL]";
                scheduledetail.Value = ScheduleDetail;
                string strMSG = string.Empty;
                try
                {
                    Dictionary<string, string> outputValue = unitOfWork.ExecuteSqlForStringReturn("USP_POSCHEDULE_INSERT @POSCHEDULEDTL,@PARTID,@POHDRID,@MRP,@DISCOUNT", scheduledetail,
                        new SqlParameter("@PARTID", partid),
                        new SqlParameter("@POHDRID", poId),
                        new SqlParameter("@MRP", mrp),
                        new SqlParameter("@DISCOUNT", discount));
                    strMSG = "Ok";
                }
                catch (Exception ex)
                {
                    strMSG = "Failed";
                }
                return strMSG;
            }
        }

        /// <summary>
        /// Deletes one schedule row by id through USP_DELETE_SCHEDULEDTLBYID.
        /// </summary>
        public void DeleteScheduleDetailofItm(int Id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                unitOfWork.ExecuteSql("USP_DELETE_SCHEDULEDTLBYID @ID",
                    new SqlParameter("@ID", Id));
            }
        }

        public string CheckScheduleDateValidation(int PoId, DateTime date)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter msg = new SqlParameter("@MSG", SqlDbType.VarChar, 50);
                msg.Direction = System.Data.ParameterDirection.Output;
                string strMSG = string.Empty;
                try
                {
                    Dictionary<string, string> outputValue = unitOfWork.ExecuteSqlForStringReturn("USP_CHECKSCHEDULEDATE @POID, @SCHEDULEDATE, @MSG OUTPUT",
                        new SqlParameter("@POID", PoId),
                        new SqlParameter("@SCHEDULEDATE", date),
                        msg);
                    strMSG = outputValue["@MSG"];
                }
                catch (Exception ex)
                {

                }
                return strMSG;
            }
        }

        /// <summary>
        /// Deletes all schedule rows for one part on one order through
        /// USP_DELETE_AllSCHEDULEDTLBYID.
        /// </summary>
        public void DeleteScheduleDetailByPoid(int partid, int PoId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                unitOfWork.ExecuteSql("USP_DELETE_AllSCHEDULEDTLBYID @PARTID,@POID",
                    new SqlParameter("@PARTID", partid), new SqlParameter("@POID", PoId));
            }
        }

        /// <summary>
        /// Deletes every detail line of an order through USP_DELETE_AllDTLBYPOID.
        /// </summary>
        public void DeleteAllPoDTLByPoId(int PoId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                unitOfWork.ExecuteSql("USP_DELETE_AllDTLBYPOID @POID",
                    new SqlParameter("@POID", PoId));
            }
        }

        /// <summary>
        /// Sends DealerIds as one string parameter, so how several ids are separated is up to
        /// USP_GETPOBYDEALERID. Exceptions are rethrown unchanged.
        /// </summary>
        public List<SalesOrderMaster> GetPOByDealerId(string DealerIds)
        {
            List<SalesOrderMaster> sorder = new List<SalesOrderMaster>();
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    sorder = unitOfWork.Repository<SalesOrderMaster>().GetEntityByExecuteSql("USP_GETPOBYDEALERID @DEALERIDs",
                        new SqlParameter("@DEALERIDs", DealerIds)).ToList();
                    return sorder;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }
    }
}
