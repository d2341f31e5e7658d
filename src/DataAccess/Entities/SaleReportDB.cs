/*
 * Fetches sales dashboard report data by calling named stored procedures and returning their
 * result sets as DataSets. Each public method opens its own UnitOfWork, wraps its arguments in
 * typed SqlParameter objects, and hands the procedure name and parameters to
 * GetDataSetByExecuteSql. It returns that DataSet unchanged. No state is kept between calls, so
 * the methods can be called in any order, and each unit of work lives for a single call only.
 * Optional inputs are turned into database NULL, so the procedure still receives those parameters.
 */
using DataAccess.Interface;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.Entities
{
    /// <summary>
    /// Stateless implementation of ISaleReportDB. A new instance or a shared one behaves the same,
    /// because every method builds everything it needs locally.
    /// </summary>
    public class SaleReportDB : ISaleReportDB
    {
        /// <summary>
        /// Returns the sale order details for a date range, user and area. Both ends of the date
        /// range are optional and are sent as SQL NULL when missing.
        /// </summary>
        public DataSet GetSaleReportData(DateTime? fromDate, DateTime? todate, int userId, int? areaTypeID, string areaId, string dataFor)
        {
            // A fresh unit of work per call. The using block disposes it on return, after the
            // DataSet has been filled. A DataSet is an in-memory, disconnected object, so the
            // caller can still read it after disposal.
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter pfromdate = new SqlParameter("@FROMDATE", SqlDbType.DateTime);
                // A missing date is sent as DBNull.Value so the procedure gets SQL NULL. If Value
                // were a plain C# null, ADO.NET would leave the parameter out of the call, and the
                // procedure would fall back to its default or fail. The cast to object gives both
                // branches of the conditional one type.
                pfromdate.Value = fromDate == null ? (object)DBNull.Value : fromDate;

                SqlParameter ptodate = new SqlParameter("@TODATE", SqlDbType.DateTime);
                ptodate.Value = todate == null ? (object)DBNull.Value : todate;

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pAreaTypeId = new SqlParameter("@AREATYPEID", SqlDbType.Int);
                // A nullable area type maps to SQL NULL the same way as the dates. For example,
                // null becomes NULL, and 3 is sent as the int 3.
                pAreaTypeId.Value = areaTypeID == null ? (object)DBNull.Value : areaTypeID;

                SqlParameter pAreaId = new SqlParameter("@AREAID",SqlDbType.VarChar);
                // The VarChar parameter has no explicit size, so ADO.NET takes the size from the
                // length of the string it is given. A null areaId goes as SQL NULL.
                pAreaId.Value = areaId == null ? (object)DBNull.Value : areaId;

                SqlParameter pDataFor = new SqlParameter("@DATAFOR", SqlDbType.VarChar);
                // Unlike the other optional inputs, a null dataFor becomes an empty string rather
                // than SQL NULL.
                pDataFor.Value = dataFor == null ? "" : dataFor;

                // The procedure name and parameters are handed over in this order. Any exception
                // raised by the call propagates to the caller once the using block has disposed
                // the unit of work.
                DataSet ds = uow.GetDataSetByExecuteSql("USP_DASHBOARD_GETSALEORDERDETAILS", pfromdate, ptodate, puserid, pAreaTypeId, pAreaId, pDataFor);
                return ds;
            }
        }

        /// <summary>
        /// Returns the order versus sale figures for a date range, user and area, using the same
        /// null-to-NULL mapping as GetSaleReportData.
        /// </summary>
        public DataSet GetOrderVsSale(DateTime? fromDate, DateTime? todate, int userId, int? areaTypeID,string areaId,string dataFor)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter pfromdate = new SqlParameter("@FROMDATE", SqlDbType.DateTime);
                pfromdate.Value = fromDate == null ? (object)DBNull.Value : fromDate;

                SqlParameter ptodate = new SqlParameter("@TODATE", SqlDbType.DateTime);
                ptodate.Value = todate == null ? (object)DBNull.Value : todate;

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pAreaTypeId = new SqlParameter("@AREATYPEID", SqlDbType.Int);
                pAreaTypeId.Value = areaTypeID == null ? (object)DBNull.Value : areaTypeID;

                SqlParameter pAreaId = new SqlParameter("@AREAID", SqlDbType.VarChar);
                pAreaId.Value = areaId == null ? (object)DBNull.Value : areaId;

                SqlParameter pDataFor = new SqlParameter("@DATAFOR", SqlDbType.VarChar);
                pDataFor.Value = dataFor == null ? "" : dataFor;

                // The square brackets quote the name as a SQL Server identifier. They do not
                // change which procedure is resolved, so [X] and X name the same object.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_ORDERVSSALE]", pfromdate, ptodate, puserid, pAreaTypeId, pAreaId);
                return ds;
            }
        }

        /// <summary>
        /// Returns the target versus achievement data for a date range, user and area. The
        /// parameters are built the same way as in the other date-range methods.
        /// </summary>
        public DataSet GetTgtVsAch(DateTime? fromDate, DateTime? todate, int userId, int? areaTypeID,string areaId,string dataFor)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter pfromdate = new SqlParameter("@FROMDATE", SqlDbType.DateTime);
                pfromdate.Value = fromDate == null ? (object)DBNull.Value : fromDate;

                SqlParameter ptodate = new SqlParameter("@TODATE", SqlDbType.DateTime);
                ptodate.Value = todate == null ? (object)DBNull.Value : todate;

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pAreaTypeId = new SqlParameter("@AREATYPEID", SqlDbType.Int);
                pAreaTypeId.Value = areaTypeID == null ? (object)DBNull.Value : areaTypeID;

                SqlParameter pAreaId = new SqlParameter("@AREAID", SqlDbType.VarChar);
                pAreaId.Value = areaId == null ? (object)DBNull.Value : areaId;

                SqlParameter pDataFor = new SqlParameter("@DATAFOR", SqlDbType.VarChar);
                pDataFor.Value = dataFor == null ? "" : dataFor;

                // The DataSet is returned as produced, with no check on how many tables it holds
                // or whether they contain rows.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_TGTVSACH]", pfromdate, ptodate, puserid, pAreaTypeId, pAreaId);
                return ds;
            }
        }

        /// <summary>
        /// Returns the product-wise sale data for the given date range, user and area filters.
        /// </summary>
        public DataSet GetProductWiseSale(DateTime? fromDate, DateTime? todate, int userId, int? areaTypeID,string areaId, string dataFor)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter pfromdate = new SqlParameter("@FROMDATE", SqlDbType.DateTime);
                pfromdate.Value = fromDate == null ? (object)DBNull.Value : fromDate;

                SqlParameter ptodate = new SqlParameter("@TODATE", SqlDbType.DateTime);
                ptodate.Value = todate == null ? (object)DBNull.Value : todate;

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pAreaTypeId = new SqlParameter("@AREATYPEID", SqlDbType.Int);
                pAreaTypeId.Value = areaTypeID == null ? (object)DBNull.Value : areaTypeID;

                SqlParameter pAreaId = new SqlParameter("@AREAID", SqlDbType.VarChar);
                pAreaId.Value = areaId == null ? (object)DBNull.Value : areaId;

                SqlParameter pDataFor = new SqlParameter("@DATAFOR", SqlDbType.VarChar);
                pDataFor.Value = dataFor == null ? "" : dataFor;

                // The caller receives whatever tables the procedure emits, in the procedure's own
                // order.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_PRODUCTWISESALE]", pfromdate, ptodate, puserid, pAreaTypeId, pAreaId);
                return ds;
            }
        }

        /// <summary>
        /// Returns the sale register for a date range, user and area. The parameters are prepared
        /// exactly as in the methods above.
        /// </summary>
        public DataSet GetSaleRegister(DateTime? fromDate, DateTime? todate, int userId, int? areaTypeID,string areaId,string dataFor)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter pfromdate = new SqlParameter("@FROMDATE", SqlDbType.DateTime);
                pfromdate.Value = fromDate == null ? (object)DBNull.Value : fromDate;

                SqlParameter ptodate = new SqlParameter("@TODATE", SqlDbType.DateTime);
                ptodate.Value = todate == null ? (object)DBNull.Value : todate;

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pAreaTypeId = new SqlParameter("@AREATYPEID", SqlDbType.Int);
                pAreaTypeId.Value = areaTypeID == null ? (object)DBNull.Value : areaTypeID;

                SqlParameter pAreaId = new SqlParameter("@AREAID", SqlDbType.VarChar);
                pAreaId.Value = areaId == null ? (object)DBNull.Value : areaId;

                SqlParameter pDataFor = new SqlParameter("@DATAFOR", SqlDbType.VarChar);
                pDataFor.Value = dataFor == null ? "" : dataFor;


                // A new unit of work is opened for this call alone, so nothing is shared with the
                // other report methods.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_SALEREGISTER]", pfromdate, ptodate, puserid, pAreaTypeId, pAreaId);
                return ds;
            }
        }

        /// <summary>
        /// Returns the NPD data for a user and a year. Unlike most methods here, it takes no date
        /// range or area filters.
        /// </summary>
        public DataSet GetNPD(int userId, String year)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pFinancialYear = new SqlParameter("@FINANCIALYEAR", SqlDbType.VarChar);
                // The year travels as text and is not checked for format at this layer, so its
                // interpretation is left to the procedure. A null year goes as SQL NULL.
                pFinancialYear.Value = year == null ? (object)DBNull.Value : year;


                // Only the two parameters built above are passed, in the order user, then year.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_NPD]", puserid, pFinancialYear);
                return ds;
            }
        }

        /// <summary>
        /// Returns the pending DA data for a date range, user and area, using the same parameter
        /// mapping as the other range-based reports.
        /// </summary>
        public DataSet GetPendingDa(DateTime? fromDate, DateTime? todate, int userId, int? areaTypeID,string areaId,string dataFor)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter pfromdate = new SqlParameter("@FROMDATE", SqlDbType.DateTime);
                pfromdate.Value = fromDate == null ? (object)DBNull.Value : fromDate;

                SqlParameter ptodate = new SqlParameter("@TODATE", SqlDbType.DateTime);
                ptodate.Value = todate == null ? (object)DBNull.Value : todate;

                SqlParameter puserid = new SqlParameter("@USERID", SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                SqlParameter pAreaTypeId = new SqlParameter("@AREATYPEID", SqlDbType.Int);
                pAreaTypeId.Value = areaTypeID == null ? (object)DBNull.Value : areaTypeID;

                SqlParameter pAreaId = new SqlParameter("@AREAID", SqlDbType.VarChar);
                pAreaId.Value = areaId == null ? (object)DBNull.Value : areaId;

                SqlParameter pDataFor = new SqlParameter("@DATAFOR", SqlDbType.VarChar);
                pDataFor.Value = dataFor == null ? "" : dataFor;


                // The result is returned directly, and the unit of work is disposed when the using
                // block exits.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_PENDINGDA]", pfromdate, ptodate, puserid, pAreaTypeId, pAreaId);
                return ds;
            }
        }

        /// <summary>
        /// Returns stock and price list data keyed only by user. It takes no date or area inputs.
        /// </summary>
        public DataSet GetStockPricList(int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                SqlParameter puserid = new SqlParameter("@USERID",SqlDbType.Int);
                puserid.Value = userId == null ? (object)DBNull.Value : userId;

                // A single user parameter is passed to the procedure, and its DataSet is returned
                // as is.
                DataSet ds = uow.GetDataSetByExecuteSql("[USP_DASHBOARD_STOCKPRICELIST]", puserid);
                return ds;
            }
        }
    }
}
