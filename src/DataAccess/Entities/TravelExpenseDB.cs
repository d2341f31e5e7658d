/*
 * Reads and writes travel expense claims, their detail sections, norm values, approvals and
 * attachments through the generic unit of work. Every method opens its own UnitOfWork, and so its
 * own database context, in a using block, does one piece of work and disposes it before returning.
 * The only state shared between calls is the static mapper. Most reads run a stored procedure
 * through Repository<T>.GetEntityByExecuteSql and materialize the rows with ToList or
 * FirstOrDefault while the context is still open. The procedure-based writes read back output
 * parameters through ExecuteSqlForStringReturn and turn any exception into a returned status
 * string, while the attachment methods go through the repository and Save and let exceptions
 * propagate.
 */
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
    /// Has no instance fields, so every call depends only on its arguments and the database.
    /// </summary>
    public class TravelExpenseDB : ITravelExpenseDB
    {
        #region private variabled

        /// <summary>
        /// Used by GetByTravelExpId and the attachment methods to convert between entities and
        /// business objects. It is read once when the class is first initialized, so if
        /// MapperSetting.Current.Setting later returns a different mapper, this field keeps the
        /// first one.
        /// </summary>
        private static AutoMapper.IMapper mapper = MapperSetting.Current.Setting;

        #region

        /// <summary>
        /// ToList runs the procedure before the using block disposes the context.
        /// GetEntityByExecuteSql returns a lazy sequence, so returning it unenumerated would make
        /// the query run against a disposed context.
        /// </summary>
        public List<TravelExpHDRMaster> GetTravelExpenseByUserId(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                .Repository<TravelExpHDRMaster>()
                .GetEntityByExecuteSql("USP_GETTRAVELEXPENSEBYUSER @USERID",
                    new SqlParameter("@USERID", userId)
                    ).ToList();
            }
        }

        public List<DSR_DTLMaster> GetApprovedDSRDTLByUserId(int userId, DateTime? fromdate, DateTime? todate)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The parameters are typed explicitly so that a null date still goes to the
                // procedure as a DateTime-typed SQL NULL, which the procedure receives as an open
                // end of the range.
                SqlParameter p1 = new SqlParameter("@USERID", SqlDbType.Int); p1.Value = (object)userId ?? Convert.DBNull;
                SqlParameter p2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime); p2.Value = fromdate ?? Convert.DBNull;
                SqlParameter p3 = new SqlParameter("@TODATE", SqlDbType.DateTime); p3.Value = todate ?? Convert.DBNull;

                return unitOfWork.Repository<DSR_DTLMaster>()
                    .GetEntityByExecuteSql("USP_GETAPPROVEDDSRDTLBYUSERID @USERID,@FROMDATE,@TODATE", p1, p2, p3).ToList();
            }
        }

        public string InsertTravelExpenses(TravelExpHDRMaster travelExpHDRMaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                // This output parameter holds at most 30 characters. ExecuteSqlForStringReturn
                // collects it under this exact name, including the @, which is why the lookup
                // after the call uses "@TRAVELEXPCODE".
                SqlParameter p1 = new SqlParameter("@TRAVELEXPCODE", SqlDbType.VarChar, 30); p1.Direction = ParameterDirection.Output;
                SqlParameter p2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime); p2.Value = travelExpHDRMaster.fromDate ?? Convert.DBNull;
                SqlParameter p3 = new SqlParameter("@TODATE", SqlDbType.DateTime); p3.Value = travelExpHDRMaster.toDate ?? Convert.DBNull;
                SqlParameter p4 = new SqlParameter("@USERCODE", SqlDbType.VarChar, 50); p4.Value = travelExpHDRMaster.UserCode ?? Convert.DBNull;
                SqlParameter p5 = new SqlParameter("@REMARKS", SqlDbType.VarChar, 500); p5.Value = travelExpHDRMaster.REMARKS ?? Convert.DBNull;


                // Rows of this table are sent as the [dbo].[NORMEDVAL] table type. SqlClient
                // matches table-valued parameter columns by position, so the order key, NormValue,
                // ActualValue must follow the type's column order.
                System.Data.DataTable normvaltable = new DataTable();
                normvaltable.Columns.Add("key", typeof(string));
                normvaltable.Columns.Add("NormValue", typeof(decimal));
                normvaltable.Columns.Add("ActualValue", typeof(decimal));
                // With a null list the empty table is still sent, so the procedure receives a
                // table-valued parameter with zero rows rather than a missing argument.
                if (travelExpHDRMaster.NormedValist != null)
                {
                    foreach (NormedValue normedValue in travelExpHDRMaster.NormedValist)
                    {
                        DataRow dr = normvaltable.NewRow();

                        dr[0] = normedValue.key;
                        dr[1] = normedValue.NormValue;
                        dr[2] = normedValue.ActualValue;
                        normvaltable.Rows.Add(dr);
                    }
                }

                // A Structured parameter needs TypeName so SQL Server knows which table type the
                // DataTable stands for.
                SqlParameter p6 = new SqlParameter("@NORMEDVAL", SqlDbType.Structured); p6.TypeName = "[dbo].[NORMEDVAL]"; p6.Value = normvaltable;

                try
                {
                    // The @names in the text are passed to the procedure by position, so their
                    // order must follow the procedure's declared parameters. The SqlParameter
                    // arguments are bound to those names, so their own order does not matter,
                    // which is why p1 comes last. The OUTPUT keyword is needed for the procedure's
                    // value to come back into p1.
                    var opMessage = unitOfWork.ExecuteSqlForStringReturn(
                    "USP_TRAVELEXPENSE_INSERTUPDATE @TRVLEXPID,@FROMDATE,@TODATE,@USERCODE,@USERID,@CREATEDBY,@TOTALAMOUNT,@XmltravelDetails,@XmltiffinDetails,@XmllodgingDetails,@XmlotherDetails,@XmlFareDetails,@Mode,@STATUS,@REMARKS,@NORMEDVAL, @TRAVELEXPCODE OUTPUT",
                    new SqlParameter("@TRVLEXPID", travelExpHDRMaster.trvlExpId),
                    p2,
                    p3,
                    p4,
                    new SqlParameter("@USERID", travelExpHDRMaster.createdId),
                    new SqlParameter("@CREATEDBY", travelExpHDRMaster.createdBy),
                    new SqlParameter("@TOTALAMOUNT", travelExpHDRMaster.total_Amount),
                    new SqlParameter("@XmltravelDetails", travelExpHDRMaster.XmltravelDetails),
                    new SqlParameter("@XmltiffinDetails", travelExpHDRMaster.XmltiffinDetails),
                    new SqlParameter("@XmllodgingDetails", travelExpHDRMaster.XmllodgingDetails),
                    new SqlParameter("@XmlotherDetails", travelExpHDRMaster.XmlotherDetails),
                    new SqlParameter("@XmlFareDetails", travelExpHDRMaster.XmlFareDetails),
                    new SqlParameter("@Mode", travelExpHDRMaster.mode),
                    new SqlParameter("@STATUS", travelExpHDRMaster.status),
                    p5,
                    p6,
                    p1);
                    string vchMessage = opMessage["@TRAVELEXPCODE"];
                    return vchMessage;
                }
                catch (Exception)
                {
                    // Any failure, from a procedure error to a connection problem, ends here. The
                    // exception detail is not kept.
                    return "Internal Error occurred";
                }
            }
        }

        /// <summary>
        /// Loads the header entity by primary key and maps it to the business object. The context
        /// is new, so Find always goes to the database rather than to tracked entities.
        /// </summary>
        public TravelExpHDRMaster GetByTravelExpId(int travelExpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                TRAVEL_EXP_HDR result = unitOfWork.Repository<TRAVEL_EXP_HDR>().GetById(travelExpId);
                return mapper.Map<TravelExpHDRMaster>(result);
            }
        }

        /// <summary>
        /// This follows the same pattern as the other per-claim readers: one procedure keyed by the
        /// claim id, with the rows materialized before the context is disposed.
        /// </summary>
        public List<TravelTiffinMaster> GetTiffinExpBytrvlexpId(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelTiffinMaster>()
                    .GetEntityByExecuteSql("USP_GET_TIFFINEXPBYTRAVELEXPID @TRAVELEXPID",
                        new SqlParameter("@TRAVELEXPID", trvlexpId)
                        ).ToList();
            }
        }

        /// <summary>
        /// SqlQuery fills TravelLodgingMaster by matching the result's column names to the type's
        /// property names, so the procedure's columns must line up with that type.
        /// </summary>
        public List<TravelLodgingMaster> GetLodgingExpBytrvlexpId(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelLodgingMaster>()
                    .GetEntityByExecuteSql("USP_GET_LODGINGEXPBYTRAVELEXPID @TRAVELEXPID",
                        new SqlParameter("@TRAVELEXPID", trvlexpId)
                        ).ToList();
            }
        }

        public List<TravelOtherMaster> GetOtherExpBytrvlexpId(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelOtherMaster>()
                    .GetEntityByExecuteSql("USP_GET_OTHEREXPBYTRAVELEXPID @TRAVELEXPID",
                        new SqlParameter("@TRAVELEXPID", trvlexpId)
                        ).ToList();
            }
        }

        /// <summary>
        /// Returns the travel detail rows of one claim, as opposed to the claim headers returned by
        /// GetTravelExpenseByUserId.
        /// </summary>
        public List<TravelExpDetailMaster> GetTravelExpBytrvlexpId(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelExpDetailMaster>()
                    .GetEntityByExecuteSql("USP_GET_TRAVELEXPBYTRAVELEXPID @TRAVELEXPID",
                        new SqlParameter("@TRAVELEXPID", trvlexpId)
                        ).ToList();
            }
        }

        /// <summary>
        /// The date handling is the same as in GetApprovedDSRDTLByUserId; only the procedure
        /// differs.
        /// </summary>
        public List<DSR_DTLMaster> GetTravelExpDSRDTLByUserId(int userId, DateTime? fromdate, DateTime? todate)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter p1 = new SqlParameter("@USERID", SqlDbType.Int); p1.Value = (object)userId ?? Convert.DBNull;
                SqlParameter p2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime); p2.Value = fromdate ?? Convert.DBNull;
                SqlParameter p3 = new SqlParameter("@TODATE", SqlDbType.DateTime); p3.Value = todate ?? Convert.DBNull;

                return unitOfWork.Repository<DSR_DTLMaster>()
                    .GetEntityByExecuteSql("USP_GETTRAVELDSRDTLBYUSERID @USERID,@FROMDATE,@TODATE", p1, p2, p3).ToList();
            }
        }


        /// <summary>
        /// The lookup uses both the user id and the claim id, and each row is filled into
        /// DSR_DTLMaster by column name.
        /// </summary>
        public List<DSR_DTLMaster> GetTravelExpById(int userId, int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter p1 = new SqlParameter("@USERID", SqlDbType.Int); p1.Value = (object)userId ?? Convert.DBNull;
                SqlParameter p2 = new SqlParameter("@TRVLEXPID", SqlDbType.Int); p2.Value = (object)trvlexpId ?? Convert.DBNull;

                return unitOfWork.Repository<DSR_DTLMaster>()
                    .GetEntityByExecuteSql("USP_GETRAVALEXPENSEBYID @USERID,@TRVLEXPID", p1, p2).ToList();
            }
        }


        /// <summary>
        /// Returns the fare rows of one claim, which InsertTravelExpenses sends as XmlFareDetails.
        /// </summary>
        public List<TravelFareMaster> GetFareBytrvlexpId(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelFareMaster>()
                    .GetEntityByExecuteSql("USP_GET_FAREEXPBYTRAVELEXPID @TRAVELEXPID",
                        new SqlParameter("@TRAVELEXPID", trvlexpId)
                        ).ToList();
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when the procedure yields no row for that claim and approval
        /// level, and keeps only the first row if it yields several.
        /// </summary>
        public TravelExpApprovalMaster GetApprovalBytrvlexpId(int trvlexpId, int level)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelExpApprovalMaster>()
                    .GetEntityByExecuteSql("USP_GET_APPROVALBYTRAVELEXPID @TRAVELEXPID,@LEVEL",
                        new SqlParameter("@TRAVELEXPID", trvlexpId),
                        new SqlParameter("@LEVEL", level)
                        ).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns the approval rows of the claim in the order the procedure emits them.
        /// </summary>
        public List<TravelExpApprovalMaster> GetTravelApprovalList(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                .Repository<TravelExpApprovalMaster>()
                .GetEntityByExecuteSql("USP_TRAVELEXP_APPROVALREMARKS @TRAVELEXPID",
                    new SqlParameter("@TRAVELEXPID", trvlexpId)
                    ).ToList();
            }
        }

        /// <summary>
        /// The procedure receives both the claim id and the user id, and its rows are filled into
        /// TravelExpNormedValMaster.
        /// </summary>
        public List<TravelExpNormedValMaster> GetTravelNormedValue(int trvlexpId,int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                .Repository<TravelExpNormedValMaster>()
                .GetEntityByExecuteSql("USP_GETNORMSVALUES @TRAVELEXPID,@USERID",
                    new SqlParameter("@TRAVELEXPID", trvlexpId),
                    new SqlParameter("@USERID", userId)
                    ).ToList();
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when no row comes back.
        /// </summary>
        public TravelExpNormedValMaster GetAllowNormedValue(int trvlexpId, int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                .Repository<TravelExpNormedValMaster>()
                .GetEntityByExecuteSql("USP_GETALLOWNORMVALUE @TRAVELEXPID",
                    new SqlParameter("@TRAVELEXPID", trvlexpId)
                    ).FirstOrDefault();
            }
        }

        /// <summary>
        /// Convert.ToDateTime parses othrdate with the current culture inside the try block, so an
        /// unparseable date returns "Fail" just like a database error. The dictionary returned by
        /// ExecuteSqlForStringReturn is ignored because no output parameter is passed.
        /// </summary>
        public string InsertOtherDtl(string dtlxml, string othrdate, string usercode,string CreatedBy)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    unitOfWork.ExecuteSqlForStringReturn(
                                "USP_OTHERDTL_INSERT @DATE,@USERCODE,@CREATEDBY,@OTHRDTLXML",
                                new SqlParameter("@DATE", Convert.ToDateTime(othrdate)),
                                new SqlParameter("@USERCODE", usercode),
                                new SqlParameter("@CREATEDBY", CreatedBy),
                                new SqlParameter("@OTHRDTLXML", dtlxml)
                                );
                    return "Success";
                }
                catch (Exception)
                {
                    return "Fail";
                }
            }
        }

        /// <summary>
        /// Looks up the other-expense rows by the claim's code string rather than by its numeric
        /// id.
        /// </summary>
        public List<TravelOtherMaster> TravelOtherExpBytravelCode(string trvlExpCode)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelOtherMaster>()
                    .GetEntityByExecuteSql("USP_GETTRAVELEXPBYCODE @TRVLCODE",
                        new SqlParameter("@TRVLCODE", trvlExpCode)
                        ).ToList();
            }
        }

        /// <summary>
        /// Returns "Success" once the procedure completes without an exception, and "Internal Error
        /// occurred" on any failure. It reports nothing about whether a row was inserted or
        /// updated.
        /// </summary>
        public string InsertUpdateOtherDTL(int otherExpId, int UserId, DateTime ExpDate)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                SqlParameter p1 = new SqlParameter("@OTHEREXPDATE", SqlDbType.DateTime); p1.Value = (object)ExpDate ?? Convert.DBNull;
                SqlParameter p2 = new SqlParameter("@USERID", SqlDbType.Int); p2.Value = (object)UserId ?? Convert.DBNull;
                SqlParameter p3 = new SqlParameter("@OTHEREXPID", SqlDbType.Int); p3.Value = (object)otherExpId ?? Convert.DBNull;
            
                try
                {
                    unitOfWork.ExecuteSqlForStringReturn(
                "USP_INSERTUPATEOTHERDTL @OTHEREXPID,@USERID,@OTHEREXPDATE",
                p3,
                p2,
                p1);
                    return "Success";
                }
                catch (Exception)
                {
                    return "Internal Error occurred";
                }
            }
        }

        /// <summary>
        /// Both parameters take their SQL types from their CLR values, DateTime and int.
        /// </summary>
        public List<TravelOtherDTLMaster> GetOtherDTLByDate(DateTime ExpDate, int UserId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelOtherDTLMaster>()
                    .GetEntityByExecuteSql("USP_GETOTHERDTLBYDATE @DATE,@USERID",
                        new SqlParameter("@DATE", ExpDate),
                        new SqlParameter("@USERID", UserId)
                        ).ToList();
            }
        }

        /// <summary>
        /// Uses the same date range handling as GetApprovedDSRDTLByUserId and adds the claim id as
        /// a fourth argument.
        /// </summary>
        public List<DSR_DTLMaster> GetDSRDTLByUserId(int userId, DateTime? fromdate, DateTime? todate,int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter p1 = new SqlParameter("@USERID", SqlDbType.Int); p1.Value = (object)userId ?? Convert.DBNull;
                SqlParameter p2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime); p2.Value = fromdate ?? Convert.DBNull;
                SqlParameter p3 = new SqlParameter("@TODATE", SqlDbType.DateTime); p3.Value = todate ?? Convert.DBNull;
                SqlParameter p4 = new SqlParameter("@TRVLEXPID", SqlDbType.Int); p4.Value = (object)trvlexpId ?? Convert.DBNull;

                return unitOfWork.Repository<DSR_DTLMaster>()
                    .GetEntityByExecuteSql("USP_GETDSRDTLBYUSERID @USERID,@FROMDATE,@TODATE,@TRVLEXPID", p1, p2, p3,p4).ToList();
            }
        }

        public string IsTravelDateExist(int UserId, DateTime FromDate)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                SqlParameter p1 = new SqlParameter("@MSG", SqlDbType.VarChar,200); p1.Direction = ParameterDirection.Output;
                SqlParameter p2 = new SqlParameter("@FROMDATE", SqlDbType.DateTime); p2.Value = (object)FromDate ?? Convert.DBNull;
                SqlParameter p3 = new SqlParameter("@USERID", SqlDbType.Int); p3.Value = (object)UserId ?? Convert.DBNull;
                try
                {
                    System.Collections.Generic.Dictionary<string, string> opMessage = unitOfWork.ExecuteSqlForStringReturn(
                                                                                        "USP_ISTRAVELDATEEXIST  @FROMDATE,@USERID, @MSG OUTPUT",
                                                                                        p2,
                                                                                        p3,
                                                                                        p1
                                                                                        );
                    string vchMessage = opMessage["@MSG"];
                    return vchMessage;
                }
                catch (Exception)
                {
                    return "Internal Error occurred";
                }
            }
        }

        /// <summary>
        /// Returns the TravelModeMaster rows the procedure yields for the user.
        /// </summary>
        public List<TravelModeMaster> GetNormDTLById(int UserId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork
                    .Repository<TravelModeMaster>()
                    .GetEntityByExecuteSql("USP_GETNORMSTRAVELMODE @USERID",
                        new SqlParameter("@USERID", UserId)
                        ).ToList();
            }
        }

        /// <summary>
        /// Maps the business object to a TRAVEL_ATTECHMENT entity and commits it at once. Any
        /// database or validation error propagates, because Save rethrows.
        /// </summary>
        public void AddTravelAttechment(TravelAttechmentMaster travelAttechment)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var obj = mapper.Map<TravelAttechmentMaster, TRAVEL_ATTECHMENT>(travelAttechment);
                unitOfWork.Repository<TRAVEL_ATTECHMENT>().Insert(obj);
                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Loads every attachment row of the claim, maps the rows to business objects only to read
        /// their IDs, and deletes each one by id. Delete(int) uses Find, which returns the instance
        /// already tracked from the query. Save runs after each delete, so each row is committed on
        /// its own, and a failure partway leaves the earlier deletions in place. A claim with no
        /// attachments does nothing.
        /// </summary>
        public void DeleteTravelAttechment(int trvlexpid)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var obj = unitOfWork.Repository<TRAVEL_ATTECHMENT>().GetAll().Where(m => m.TRVLEXPID == trvlexpid);
                var result = mapper.Map<List<TravelAttechmentMaster>>(obj);
                foreach (var i in result)
                {
                    unitOfWork.Repository<TRAVEL_ATTECHMENT>().Delete(i.ID);
                    unitOfWork.Save();
                }
            }
        }

        /// <summary>
        /// The Where clause is translated to SQL. Mapping to a list enumerates the query while the
        /// context is still open, and a claim with no attachments gives an empty list.
        /// </summary>
        public List<TravelAttechmentMaster> GetTravelAttechmentList(int trvlexpId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var obj = unitOfWork.Repository<TRAVEL_ATTECHMENT>().GetAll().Where(m => m.TRVLEXPID == trvlexpId);
                var result = mapper.Map<List<TravelAttechmentMaster>>(obj);
                return result;
            }
        }

        #endregion

        #endregion
    }
}
