/*
 * Runs the application's report queries against SQL Server stored procedures and returns their
 * result sets as DataSet objects. Each public method opens its own unit of work, turns the fields
 * of a ReportMaster filter (or a single id) into SqlParameter objects, and calls one named
 * procedure through GetDataSetByExecuteSql. The methods share no state and can be called in any
 * order, because every call creates and disposes its own UnitOfWork. Any exception raised while
 * running the procedure is caught inside the method, and an empty DataSet is returned in its
 * place, so callers get a DataSet back in every case.
 */
using BusinessObject;
using DataAccess.Interface;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.Entities
{
    /// <summary>
    /// Implements IReportDB with stateless methods: it has no fields, so one instance can serve any
    /// number of report requests, and each method's result depends only on its arguments and the
    /// database.
    /// </summary>
    public class ReportMasterDB : IReportDB
    {
        /// <summary>
        /// Fetches the common report view for the report number, date range, user, customer,
        /// status, action and complaint type in the filter, returning whatever tables the procedure
        /// produces.
        /// </summary>
        public DataSet GetReportByFilter(ReportMaster obj)
        {
            // The unit of work lives only for this call; the using block disposes it after the
            // return inside the try and also after the catch returns, so no connection state
            // carries over between report requests.
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Each nullable filter field is mapped to DBNull.Value when it has no value, so
                // the procedure receives SQL NULL for it. The cast to object is needed because
                // both sides of ?? must share a type. For example, FROMDATE null yields
                // DBNull.Value, while FROMDATE set to a date yields that boxed DateTime.
                SqlParameter param1 = new SqlParameter("@REPORTNUMBER", SqlDbType.Int) { Value = obj.REPORTNUMBER ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@USERTYPEID", SqlDbType.Int) { Value = obj.USERTYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@CUSTOMERID", SqlDbType.Int) { Value = obj.CUSTOMERID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@FINALSTATUS", SqlDbType.Int) { Value = obj.FINALSTATUS ?? (object)DBNull.Value };
                SqlParameter param8 = new SqlParameter("@ACTIONNAME", SqlDbType.VarChar) { Value = obj.ACTION ?? (object)DBNull.Value };
                SqlParameter param9 = new SqlParameter("@COMPLAINTTYPEID", SqlDbType.Int) { Value = obj.COMPLAINTTYPEID ?? (object)DBNull.Value };

                try
                {
                    // The procedure receives nine name/value parameters created inline from the
                    // filter's properties, so each parameter's SQL type is inferred from the value
                    // passed rather than set explicitly.
                    return uow.GetDataSetByExecuteSql("USP_RPT_COMMONREPORTVIEW",
                    new SqlParameter("@REPORTNUMBER", obj.REPORTNUMBER),
                    new SqlParameter("@FROMDATE", obj.FROMDATE),
                    new SqlParameter("@TODATE", obj.TODATE),
                    new SqlParameter("@USERTYPEID", obj.USERTYPEID),
                    new SqlParameter("@CUSTOMERID", obj.CUSTOMERID),
                    new SqlParameter("@USERID", obj.USER_ID),
                    new SqlParameter("@FINALSTATUS", obj.FINALSTATUS),
                    new SqlParameter("@ACTIONNAME", obj.ACTION),
                    new SqlParameter("@COMPLAINTTYPEID", obj.COMPLAINTTYPEID)
                    );
                }
                catch (Exception)
                {
                    // Any failure, whether connecting, running the procedure or reading results,
                    // ends here, and the caller gets a DataSet with no tables. A caller that needs
                    // data should check Tables.Count before indexing Tables[0].
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches the complaint list for a user within a date range, filtered by user type,
        /// action, final status and complaint type.
        /// </summary>
        public DataSet GetComplaintListByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@REPORTNUMBER", SqlDbType.Int) { Value = obj.REPORTNUMBER ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@USERTYPEID", SqlDbType.Int) { Value = obj.USERTYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@CUSTOMERID", SqlDbType.Int) { Value = obj.CUSTOMERID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@FINALSTATUS", SqlDbType.Int) { Value = obj.FINALSTATUS ?? (object)DBNull.Value };
                SqlParameter param8 = new SqlParameter("@ACTIONNAME", SqlDbType.VarChar) { Value = obj.ACTION ?? (object)DBNull.Value };
                SqlParameter param9 = new SqlParameter("@COMPLAINTTYPEID", SqlDbType.Int) { Value = obj.COMPLAINTTYPEID ?? (object)DBNull.Value };

                try
                {
                    // Seven inline parameters are passed here. The action value goes under the
                    // name @ACTION, unlike the @ACTIONNAME used by the common report, and no
                    // report number or customer id is sent to this procedure.
                    return uow.GetDataSetByExecuteSql("USP_COMPLAINT_GETCOMPLAINTVIEWBYUSERID_API",                   
                    new SqlParameter("@FROMDATE", obj.FROMDATE),
                    new SqlParameter("@TODATE", obj.TODATE),
                    new SqlParameter("@USERTYPEID", obj.USERTYPEID),
                    new SqlParameter("@USERID", obj.USER_ID),
                    new SqlParameter("@ACTION", obj.ACTION),
                    new SqlParameter("@FINALSTATUS", obj.FINALSTATUS),
                    new SqlParameter("@COMPLAINTTYPEID", obj.COMPLAINTTYPEID)
                    );
                }
                catch (Exception)
                {
                    // On any exception the caller receives an empty DataSet, the same outcome as
                    // in every other method of this class.
                    return new DataSet();
                }
            }
        }
        /// <summary>
        /// Fetches the purchase-order report for a date range and area, optionally narrowed to one
        /// PO number or PO id, with DATAFOR passed through to the procedure.
        /// </summary>
        public DataSet GetSaleOrderReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // All eight parameters are built with explicit SQL types and DBNull fallbacks, and
                // these same objects are passed to the procedure in the order built.
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                // Area type and area ids are sent as VarChar, so these filter fields hold text
                // rather than a single integer.
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@PONUMBER", SqlDbType.VarChar) { Value = obj.PONUMBER ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@DATAFOR", SqlDbType.Int) { Value = obj.DATAFOR ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param8 = new SqlParameter("@POID", SqlDbType.Int) { Value = obj.POID ?? (object)DBNull.Value };

                try
                {
                    return uow.GetDataSetByExecuteSql("USP_RPT_POREPORT",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6,
                    param7,
                    param8
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception instead of propagating it.
                    return new DataSet();
                }
            }
        }
        /// <summary>
        /// Fetches the claim report for a date range and area, optionally one claim number or claim
        /// id. The DATAFOR value decides which of two procedures runs.
        /// </summary>
        public DataSet GetClaimReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@CLAIMNUMBER", SqlDbType.VarChar) { Value = obj.CLAIMNUMBER ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@DATAFOR", SqlDbType.Int) { Value = obj.DATAFOR ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param8 = new SqlParameter("@CLAIMID", SqlDbType.Int) { Value = obj.CLAIMID ?? (object)DBNull.Value };

                string procName = string.Empty;
                // DATAFOR is nullable, so the comparison is false when it has no value. DATAFOR 2
                // selects the Excel procedure; null, 1 or any other number selects the standard
                // one.
                if (obj.DATAFOR == 2)
                {
                    // This procedure is used only when DATAFOR equals exactly 2.
                    procName = "USP_RPT_CLAIMREPORTEXCEL";
                }
                else
                {
                    // This procedure is the default for every DATAFOR other than 2, including
                    // null.
                    procName = "USP_RPT_CLAIMREPORT";
                }

                try
                {
                    // Both procedures receive the same eight parameters in the same order, so
                    // switching between them requires no change to the parameter list.
                    return uow.GetDataSetByExecuteSql(procName,
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6,
                    param7,
                    param8
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception, whichever of the two procedures
                    // was chosen.
                    return new DataSet();
                }
            }
        }
        /// <summary>
        /// Fetches the detail rows of a single claim, identified by its id.
        /// </summary>
        public DataSet GetClaimDtlByClaimId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                try
                {
                    // The id is passed as a plain int, so its SQL type is inferred from the value,
                    // and no null handling is needed.
                    return uow.GetDataSetByExecuteSql("USP_RPT_SUB_CLAIMREPORT",
                    new SqlParameter("@CLAIMID", id)
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }
        /// <summary>
        /// Fetches pending purchase orders for a date range and area, with DATAFOR, user and PO id
        /// passed through.
        /// </summary>
        public DataSet GetPendingOrderReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@PONUMBER", SqlDbType.VarChar) { Value = obj.PONUMBER ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@DATAFOR", SqlDbType.Int) { Value = obj.DATAFOR ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param8 = new SqlParameter("@POID", SqlDbType.Int) { Value = obj.POID ?? (object)DBNull.Value };

                try
                {
                    // Seven of the eight built parameters are sent here; the PO number parameter
                    // is not part of this procedure call.
                    return uow.GetDataSetByExecuteSql("USP_RPT_POPENDINGORDER",
                    param1,
                    param2,
                    param3,
                    param4,
                    param6,
                    param7,
                    param8
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }
        /// <summary>
        /// Fetches dispatched-order report rows for a date range and area, with DATAFOR and user
        /// passed through.
        /// </summary>
        public DataSet GetDispatchOrderReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@PONUMBER", SqlDbType.VarChar) { Value = obj.PONUMBER ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@DATAFOR", SqlDbType.Int) { Value = obj.DATAFOR ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };

                try
                {
                    // The procedure receives date range, area type, area ids, DATAFOR and user id,
                    // in that order.
                    return uow.GetDataSetByExecuteSql("USP_RPT_PODISPATCHORDER",
                    param1,
                    param2,
                    param3,
                    param4,
                    param6,
                    param7
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }
        /// <summary>
        /// Builds the same filter parameters as the dispatch order report but calls the
        /// header-level procedure, so the two methods return the header and line views for the same
        /// filter.
        /// </summary>
        public DataSet GetDispatchOrderHDRByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@PONUMBER", SqlDbType.VarChar) { Value = obj.PONUMBER ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@DATAFOR", SqlDbType.Int) { Value = obj.DATAFOR ?? (object)DBNull.Value };
                SqlParameter param7 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };

                try
                {
                    // The same six parameters as the dispatch report are sent, in the same order.
                    return uow.GetDataSetByExecuteSql("USP_RPT_PODISPATCHORDER_HDR",
                    param1,
                    param2,
                    param3,
                    param4,
                    param6,
                    param7
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }


        /// <summary>
        /// Fetches the report data for one complaint, scoped to the calling user's id.
        /// </summary>
        public DataSet GetComplaintReportData(int userId,int ComplaintId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                try
                {
                    // Both ids are plain ints passed inline, so no DBNull mapping is needed here.
                    return uow.GetDataSetByExecuteSql("USP_CRM_COMPLAINTRPT",
                    new SqlParameter("@USERID", userId),
                    new SqlParameter("@COMPLAINTID", ComplaintId)
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches the account statement for a user and area over a date range.
        /// </summary>
        public DataSet GetAccountStatementReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };


                try
                {
                    // The five parameters go in the order date range, user id, area type and area
                    // ids, matching the order in which they were built.
                    return uow.GetDataSetByExecuteSql("USP_RPT_ACCOUNTLEADERSTATEMENT",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches outstanding balances as of a single date; only FROMDATE is used, and TODATE is
        /// not sent.
        /// </summary>
        public DataSet GetAccountOutstandingReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };

                try
                {
                    // The procedure receives the one date, the user id and the area filters.
                    return uow.GetDataSetByExecuteSql("USP_RPT_ACCOUNTOUTSTANDING",
                    param1,
                    param2,
                    param3,
                    param4
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }


        /// <summary>
        /// Fetches the bill-wise ageing report as of FROMDATE for a user and area. The five age
        /// values and the report type come from the filter object.
        /// </summary>
        public DataSet GetBillWiseAgeingReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };

                try
                {
                    // The four typed filter parameters come first. The age values and report type
                    // are then created inline from the filter's properties, so their SQL types are
                    // inferred from those values rather than set here.
                    return uow.GetDataSetByExecuteSql("USP_RPT_BILLWISEAGEING",
                    param1,
                    param2,
                    param3,
                    param4,
                    new SqlParameter("@AGE_1", obj.Age_1),
                    new SqlParameter("@AGE_2", obj.Age_2),
                    new SqlParameter("@AGE_3", obj.Age_3),
                    new SqlParameter("@AGE_4", obj.Age_4),
                    new SqlParameter("@AGE_5", obj.Age_5),
                    new SqlParameter("@REPORTTYPE", obj.ReportType)
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }


        /// <summary>
        /// Fetches the hit-and-miss summary for a date range, user, area and case type.
        /// </summary>
        public DataSet GetHitandMissSummaryReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                // The case type is sent as VarChar, so it can carry a text list rather than a
                // single integer id.
                SqlParameter param6 = new SqlParameter("@CASETYPEID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // All six parameters, including case type, are sent to the procedure.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_MISSANDHITSUMMARY",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches complaint counts by status and case type for a date range, user, area and case
        /// type filter.
        /// </summary>
        public DataSet GetCustomerComplaintReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CASETYPEID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // The six parameters are sent in the same order as in the hit-and-miss
                    // summary, so these dashboard methods share one filter shape.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_COMPLAINTSTATUSCASETYPE",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches the overall complaint status summary using the same six-field dashboard filter.
        /// </summary>
        public DataSet GetComplaintStatusSummaryReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CASETYPEID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // Date range, user, area and case type parameters are all sent.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_COMPLAINTSTATUSOVERALL",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches complaint status broken down by case and zone using the same six-field dashboard
        /// filter.
        /// </summary>
        public DataSet GetComplaintStatusCaseZoneReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CASETYPEID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // All six dashboard filter parameters are sent.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_COMPLAINTCASEZONE",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches daily sales tracking rows for a date range, area and user.
        /// </summary>
        public DataSet GetDailyTrackingReport(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@USERID", SqlDbType.VarChar) { Value = obj.USER_ID ?? (object)DBNull.Value };

                try
                {
                    // The parameters go in the order date range, area type, area ids and user,
                    // which differs from most methods here, where user comes before area.
                    return uow.GetDataSetByExecuteSql("USP_DSR_DAILYSALESTRACKING",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches the sale-return claim summary for a date range, user and area.
        /// </summary>
        public DataSet GetSaleReturnClaimSummary(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CASETYPEID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // Five parameters are sent: date range, user and the two area filters; the
                    // case type parameter is not part of this call.
                    return uow.GetDataSetByExecuteSql("USP_CLAIM_SALERETURNCLAIMSUMMARY",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        public DataSet GetRecivedRejectedWiseClaimSummary(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CLAIMID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // All six built parameters are sent, including the one named @CLAIMID.
                    return uow.GetDataSetByExecuteSql("USP_CLAIM_RECIVEDREJECTQTYWISECLAIMSUMMARY",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5,
                    param6
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches hit-and-miss detail rows for a date range, user and area.
        /// </summary>
        public DataSet GetComplaintHitAndMissDetailReportByFilter(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                SqlParameter param4 = new SqlParameter("@AREATYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@AREAID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CASETYPEID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // Only the first five parameters are sent; the case type parameter is not
                    // passed to this procedure.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_MISSANDHITDETAIL",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches volume-wise scheme data for a date range and user, filtered by item type and
        /// item.
        /// </summary>
        public DataSet GetVolumeSchemeReportData(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                // Item type and item filters travel in the filter's AREATYPEID and AREAID fields,
                // so a caller must fill those fields to filter by item.
                SqlParameter param4 = new SqlParameter("@ITEMTYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@ITEMID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CLAIMID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // Five parameters are sent: date range, user, item type and item ids.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_VOLUMEWISESCHEME",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches daily sales report data for one employee over a date range, with the calling
        /// user's id also supplied.
        /// </summary>
        public DataSet GetDsrReportData(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                // The employee id comes from EmployeeId and is sent as Int, mapped to SQL NULL
                // when it has no value.
                SqlParameter param3 = new SqlParameter("@EMPID", SqlDbType.Int) { Value = obj.EmployeeId ?? (object)DBNull.Value };                
                SqlParameter param4 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };

                try
                {
                    // The parameters go in the order date range, employee id and user id.
                    return uow.GetDataSetByExecuteSql("USP_DSR_PDF",
                    param1,
                    param2,
                    param3,
                    param4
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches the travel expense report for one travel expense id.
        /// </summary>
        public DataSet GetTravelReportById(int trvexpId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The id is a non-nullable int, so it is always sent as a value and never as SQL
                // NULL.
                SqlParameter param1 = new SqlParameter("@TRVLEXPID", SqlDbType.Int) { Value = trvexpId };

                try
                {
                    // The single typed parameter is the only input to this procedure.
                    return uow.GetDataSetByExecuteSql("USP_TRAVEL_REPORT",
                    param1
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches the common travel report used for PDF output for one travel expense id, using
        /// the same single parameter as GetTravelReportById but a different procedure.
        /// </summary>
        public DataSet GetTravelCommanReportById(int trvexpId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@TRVLEXPID", SqlDbType.Int) { Value = trvexpId };

                try
                {
                    // The same @TRVLEXPID parameter shape as the travel report is sent here.
                    return uow.GetDataSetByExecuteSql("USP_TRAVEL_COMMONREPORTFORPDF",
                    param1
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception.
                    return new DataSet();
                }
            }
        }

        /// <summary>
        /// Fetches price-support scheme data using the same filter layout as the volume scheme
        /// report.
        /// </summary>
        public DataSet GetSchemePriceListReportData(ReportMaster obj)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@FROMDATE", SqlDbType.DateTime) { Value = obj.FROMDATE ?? (object)DBNull.Value };
                SqlParameter param2 = new SqlParameter("@TODATE", SqlDbType.DateTime) { Value = obj.TODATE ?? (object)DBNull.Value };
                SqlParameter param3 = new SqlParameter("@USERID", SqlDbType.Int) { Value = obj.USER_ID ?? (object)DBNull.Value };
                // As in the volume scheme report, item type and item ids are read from the
                // filter's AREATYPEID and AREAID fields.
                SqlParameter param4 = new SqlParameter("@ITEMTYPEID", SqlDbType.VarChar) { Value = obj.AREATYPEID ?? (object)DBNull.Value };
                SqlParameter param5 = new SqlParameter("@ITEMID", SqlDbType.VarChar) { Value = obj.AREAID ?? (object)DBNull.Value };
                SqlParameter param6 = new SqlParameter("@CLAIMID", SqlDbType.VarChar) { Value = obj.CaseTypeId ?? (object)DBNull.Value };

                try
                {
                    // Five parameters are sent: date range, user, item type and item ids.
                    return uow.GetDataSetByExecuteSql("USP_DASHBOARD_PRICESUPORTSCHEME",
                    param1,
                    param2,
                    param3,
                    param4,
                    param5
                    );
                }
                catch (Exception)
                {
                    // Returns an empty DataSet on any exception, ending the same pattern every
                    // method in this class follows.
                    return new DataSet();
                }
            }
        }
    }
}
