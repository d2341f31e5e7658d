/*
 * Reads and writes DSR detail records in two ways: through the generic repository, with AutoMapper
 * converting between the DSR_DTL entity and the DSR_DTLMaster business object, or through stored
 * procedures whose result rows are read straight into DSR_DTLMaster. Every method opens its own
 * UnitOfWork in a using block, so calls share no connection or tracked state, and each write is
 * committed by its own Save or procedure call. The bulk save and the approval path pack header and
 * detail objects into DataTables. These are sent as table-valued parameters, and the procedure's
 * answer is read back from an output parameter.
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
using System.Globalization;
using System.Linq;

namespace DataAccess.Entities
{
    public class DSR_DTLDB : IDSR_DTLDB
    {


        #region Mapper
        /// <summary>
        /// The IMapper reference is read once, when the type is first initialized, and is then
        /// shared by all instances and calls.
        /// </summary>
        static IMapper mapper = MapperSetting.Current.Setting;
        #endregion


        /// <summary>
        /// Maps the business object to a DSR_DTL entity, queues it in the repository and commits it
        /// with Save before the unit of work is disposed.
        /// </summary>
        public void Insert(DSR_DTLMaster dsrdtlmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var dsrdtlmasters = mapper.Map<DSR_DTL>(dsrdtlmaster);
                unitOfWork.Repository<DSR_DTL>().Insert(dsrdtlmasters);
                unitOfWork.Save();
            }
        }
        /// <summary>
        /// Same sequence as Insert, but the mapped entity goes through the repository's Update
        /// before Save.
        /// </summary>
        public void Update(DSR_DTLMaster dsrdtlmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var dsrdtlmasters = mapper.Map<DSR_DTL>(dsrdtlmaster);
                unitOfWork.Repository<DSR_DTL>().Update(dsrdtlmasters);
                unitOfWork.Save();
            }
        }
        /// <summary>
        /// ToList runs the query while the unit of work is still open; the mapping to DSR_DTLMaster
        /// then works on the in-memory list, so nothing is read after disposal.
        /// </summary>
        public List<DSR_DTLMaster> GetAlldsr_dtllist()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                List<DSR_DTL> dsrdtlmasters = unitOfWork.Repository<DSR_DTL>().GetAll().ToList();
                return mapper.Map<List<DSR_DTL>, List<DSR_DTLMaster>>(dsrdtlmasters);
            }
        }

        /// <summary>
        /// Looks the row up by key and maps it to the business object; GetById further down does
        /// exactly the same.
        /// </summary>
        public DSR_DTLMaster GetPlandtlByPlanDtlId(int plandtlId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var planDtl = unitOfWork.Repository<DSR_DTL>().GetById(plandtlId);
                return mapper.Map<DSR_DTLMaster>(planDtl);
            }
        }
        public string UPDSiglesdr(DSR_DTLMaster dsrdtlmaster, int PLANID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                // The output parameter holds up to 30 characters; its value is read back by
                // indexing the call's result with the same name, "@DSRSTATUS".
                var RESULT = new SqlParameter("@DSRSTATUS", System.Data.SqlDbType.VarChar, 30);
                RESULT.Direction = ParameterDirection.Output;
                var PLANID1 = new SqlParameter("@PLANID", System.Data.SqlDbType.VarChar, 100);
                PLANID1.Value = PLANID;
                var CHECKINTIME = new SqlParameter("@CHECKINTIME", System.Data.SqlDbType.VarChar, 100);
                CHECKINTIME.Value = Convert.ToString(dsrdtlmaster.CHECKINTIME);
                var CHECKOUTTIME = new SqlParameter("@CHECKOUTTIME", System.Data.SqlDbType.VarChar, 100);
                CHECKOUTTIME.Value = Convert.ToString(dsrdtlmaster.CHECKOUTTIME);
                var MODIFIEDBY = new SqlParameter("@MODIFIEDBY", System.Data.SqlDbType.VarChar, 100);
                MODIFIEDBY.Value = dsrdtlmaster.MODIFIEDBY;
                var MODIFIEDDATE = new SqlParameter("@MODIFIEDDATE", System.Data.SqlDbType.VarChar, 100);
                MODIFIEDDATE.Value = Convert.ToString(dsrdtlmaster.MODIFIEDDATE);
                var ACTUAL_REMARKS = new SqlParameter("@ACTUAL_REMARKS", System.Data.SqlDbType.VarChar, 500);
                ACTUAL_REMARKS.Value = Convert.ToString(dsrdtlmaster.ACTUAL_REMARKS);
                // The names in the command text tie each placeholder to its SqlParameter, and only
                // @DSRSTATUS is marked OUTPUT so the procedure can set it.
                return unitOfWork.ExecuteSqlForStringReturn("USP_DSR_FILLACTUAL @PLANID, @CHECKINTIME,@CHECKOUTTIME,@MODIFIEDBY,@MODIFIEDDATE,@ACTUAL_REMARKS, @DSRSTATUS OUTPUT", new object[]
                              {  PLANID1, CHECKINTIME,CHECKOUTTIME,MODIFIEDBY,MODIFIEDDATE,ACTUAL_REMARKS,  RESULT})["@DSRSTATUS"];
            }
        }
        /// <summary>
        /// Unlike the parameterless overload, this one skips the mapper: the rows of
        /// USP_DTL_GETALLDSRDTLPLANCODE are read directly into DSR_DTLMaster objects.
        /// </summary>
        public List<DSR_DTLMaster> GetAlldsr_dtllist(string PLANCODE)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                return unitOfWork.Repository<DSR_DTLMaster>().GetEntityByExecuteSql("USP_DTL_GETALLDSRDTLPLANCODE @PLANCODE", new object[] {
                   new SqlParameter("@PLANCODE",PLANCODE)
                }).ToList();
            }


        }
        /// <summary>
        /// Returns the detail rows the procedure selects for the given plan id and user id; ToList
        /// finishes reading before the unit of work is disposed.
        /// </summary>
        public List<DSR_DTLMaster> Getdsr_dtllist(int PLANID, int USERID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var DSRdtlList = unitOfWork.Repository<DSR_DTLMaster>().GetEntityByExecuteSql("USP_DSR_GETDSRDTLBYID @PLANID,@USERID", new object[] {
                   new SqlParameter("@PLANID",PLANID),
                  new SqlParameter("@USERID",USERID)
                }).ToList();

                return DSRdtlList;
            }
        }
        /// <summary>
        /// Same as the two-argument overload but calls USP_GETDSRDTLBYPLANID with the plan id only.
        /// </summary>
        public List<DSR_DTLMaster> Getdsr_dtllist(int PLANID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var DSRdtlList = unitOfWork.Repository<DSR_DTLMaster>().GetEntityByExecuteSql("USP_GETDSRDTLBYPLANID @PLANID", new object[] {
                   new SqlParameter("@PLANID",PLANID)
                }).ToList();

                return DSRdtlList;
            }





        }

        public string insertdsrhdrdtl(DSR_HDRMaster dsrhdrMaster, List<DSR_DTLMaster> dsrdtlMasterList, int ationtype, int empId, string dsrType)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                DataTable dsrHdrTable = new DataTable();
                DataTable dsrDtlTable = new DataTable();



                // A null header or a null detail list leaves its DataTable with no columns and no
                // rows, but the parameter is still sent below.
                if (dsrhdrMaster != null)
                {
                    dsrHdrTable.Columns.Add("PLANID", typeof(int));
                    dsrHdrTable.Columns.Add("PLANCODE", typeof(string));
                    dsrHdrTable.Columns.Add("PLANDATE", typeof(string));
                    dsrHdrTable.Columns.Add("CREATEDBY", typeof(string));
                    dsrHdrTable.Columns.Add("CREATEDDATE", typeof(string));
                    dsrHdrTable.Columns.Add("MODIFIEDBY", typeof(string));
                    dsrHdrTable.Columns.Add("MODIFIEDDATE", typeof(string));
                    dsrHdrTable.Columns.Add("DAYTYPEID", typeof(int));
                    dsrHdrTable.Columns.Add("CREATERID", typeof(int));
                    dsrHdrTable.Columns.Add("STATUS", typeof(int));
                    dsrHdrTable.Columns.Add("REMARKS", typeof(string));

                    DataRow row = dsrHdrTable.NewRow();
                    row[0] = dsrhdrMaster.PLANID;
                    row[1] = dsrhdrMaster.PLANCODE;
                    row[2] = Convert.ToDateTime(dsrhdrMaster.PLANDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    row[3] = dsrhdrMaster.CREATEDBY;
                    row[4] = Convert.ToDateTime(dsrhdrMaster.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    row[5] = dsrhdrMaster.MODIFIEDBY;
                    // When MODIFIEDDATE is null the creation date is used instead;
                    // Convert.ToDateTime of a null object yields DateTime.MinValue rather than
                    // throwing.
                    row[6] = Convert.ToDateTime(dsrhdrMaster.MODIFIEDDATE ?? dsrhdrMaster.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    row[7] = dsrhdrMaster.DAYTYPEID;
                    row[8] = dsrhdrMaster.CREATERID;
                    row[9] = dsrhdrMaster.STATUS == null ? 1 : 1;
                    row[10] = dsrhdrMaster.REMARKS;
                    dsrHdrTable.Rows.Add(row);

                }
                if (dsrdtlMasterList != null)
                {

                    dsrDtlTable.Columns.Add("DTLPLAN_ID", typeof(int));
                    dsrDtlTable.Columns.Add("PLANID", typeof(string));
                    dsrDtlTable.Columns.Add("PURPOSE", typeof(string));
                    dsrDtlTable.Columns.Add("CITYID", typeof(int));
                    dsrDtlTable.Columns.Add("PROSPECTTYPEID", typeof(int));
                    dsrDtlTable.Columns.Add("PROSPECTNAME", typeof(string));
                    dsrDtlTable.Columns.Add("SHOPNO", typeof(string));
                    dsrDtlTable.Columns.Add("CONTACTPERSON", typeof(string));
                    dsrDtlTable.Columns.Add("CONTACTNUMBER", typeof(string));
                    dsrDtlTable.Columns.Add("MOBILE", typeof(string));
                    dsrDtlTable.Columns.Add("MARKETNAME", typeof(string));
                    dsrDtlTable.Columns.Add("PLANINTIME", typeof(string));
                    dsrDtlTable.Columns.Add("PLANTOUTTIME", typeof(string));
                    dsrDtlTable.Columns.Add("CHECKINTIME", typeof(string));
                    dsrDtlTable.Columns.Add("CHECKOUTTIME", typeof(string));
                    dsrDtlTable.Columns.Add("IS_PALNNEDVISIT", typeof(string));
                    dsrDtlTable.Columns.Add("STATUSNUMBER", typeof(int));
                    dsrDtlTable.Columns.Add("REMARKS", typeof(string));
                    dsrDtlTable.Columns.Add("CREATEDBY", typeof(string));
                    dsrDtlTable.Columns.Add("CREATEDDATE", typeof(string));
                    dsrDtlTable.Columns.Add("MODIFIEDBY", typeof(string));
                    dsrDtlTable.Columns.Add("MODIFIEDDATE", typeof(string));
                    dsrDtlTable.Columns.Add("CustomerID", typeof(int));
                    dsrDtlTable.Columns.Add("ACTUALREMARKS", typeof(string));

                    dsrDtlTable.Columns.Add("SHOPADDRESS", typeof(string));
                    dsrDtlTable.Columns.Add("MARKETVISITTYPE", typeof(string));

                    // One row is added per detail object, in list order; an empty list gives a
                    // table with columns but no rows.
                    foreach (DSR_DTLMaster dsrdtlMaster in dsrdtlMasterList)
                    {
                        DataRow rowdtl = dsrDtlTable.NewRow();
                        rowdtl[0] = dsrdtlMaster.DTLPLAN_ID;
                        rowdtl[1] = dsrdtlMaster.PLANID;
                        rowdtl[2] = dsrdtlMaster.PURPOSE;
                        rowdtl[3] = dsrdtlMaster.CITYID;
                        // A missing prospect type is sent as 0; the status number and customer id
                        // below get the same treatment.
                        rowdtl[4] = dsrdtlMaster.PROSPECTTYPEID == null ? 0 : dsrdtlMaster.PROSPECTTYPEID;
                        rowdtl[5] = dsrdtlMaster.PROSPECTNAME;
                        rowdtl[6] = dsrdtlMaster.SHOPNO;
                        rowdtl[7] = dsrdtlMaster.CONTACTPERSON;
                        rowdtl[8] = dsrdtlMaster.CONTACTNUMBER;
                        rowdtl[9] = dsrdtlMaster.MOBILE;
                        rowdtl[10] = dsrdtlMaster.MARKETNAME;
                        // Plan times equal to DateTime.MinValue, the default of an unset DateTime,
                        // are sent as empty strings instead of a formatted date. The check-in and
                        // check-out times below also turn null into an empty string.
                        rowdtl[11] = dsrdtlMaster.PLANINTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(dsrdtlMaster.PLANINTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[12] = dsrdtlMaster.PLANTOUTTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(dsrdtlMaster.PLANTOUTTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[13] = dsrdtlMaster.CHECKINTIME == null || dsrdtlMaster.CHECKINTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(dsrdtlMaster.CHECKINTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[14] = dsrdtlMaster.CHECKOUTTIME == null || dsrdtlMaster.CHECKOUTTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(dsrdtlMaster.CHECKOUTTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[15] = dsrdtlMaster.IS_PALNNEDVISIT;
                        rowdtl[16] = dsrdtlMaster.STATUSNUMBER == null ? 0 : dsrdtlMaster.STATUSNUMBER;
                        rowdtl[17] = dsrdtlMaster.REMARKS;
                        rowdtl[18] = dsrdtlMaster.CREATEDBY;
                        // The creation date has no fallback; a null value comes through
                        // Convert.ToDateTime as DateTime.MinValue and is formatted like any other
                        // date.
                        rowdtl[19] = Convert.ToDateTime(dsrdtlMaster.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[20] = dsrdtlMaster.MODIFIEDBY;
                        rowdtl[21] = Convert.ToDateTime(dsrdtlMaster.MODIFIEDDATE ?? dsrdtlMaster.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[22] = dsrdtlMaster.CustomerID == null ? 0 : dsrdtlMaster.CustomerID;
                        rowdtl[23] = dsrdtlMaster.ACTUAL_REMARKS;
                        rowdtl[24] = dsrdtlMaster.SHOPADDRESS;
                        rowdtl[25] = dsrdtlMaster.MARKETVISITTYPE;
                        dsrDtlTable.Rows.Add(rowdtl);
                    }


                }
                // @DSRNO is an output of up to 30 characters, read back by name after either
                // procedure call.
                var RESULT = new SqlParameter("@DSRNO", System.Data.SqlDbType.VarChar, 30);
                RESULT.Direction = ParameterDirection.Output;

                var DSRHDR = new SqlParameter("@DSRHDR", System.Data.SqlDbType.Structured);
                // TypeName must name the user-defined table type on the server that the
                // DataTable's columns follow.
                DSRHDR.TypeName = "[dbo].[DSRHDR]";
                DSRHDR.Value = dsrHdrTable;

                var DSRDTL = new SqlParameter("@DSRDTL", System.Data.SqlDbType.Structured);
                DSRDTL.TypeName = "[dbo].[DSRDTL]";
                DSRDTL.Value = dsrDtlTable;
                // Each branch below either overwrites this with the procedure's output or leaves
                // through an exception, so the empty start value is only a placeholder.
                string refmasterno = "";

                // Only the exact, case-sensitive text "PLANNED" selects the planned procedure. Any
                // other value, null included, goes to USP_DSR_INSERTUPDATE_UNPLANNED with the same
                // parameters.
                if (dsrType == "PLANNED")
                {
                    refmasterno = unitOfWork.ExecuteSqlForStringReturn("USP_DSR_INSERTUPDATE_PLANNED @DSRHDR, @DSRDTL, @EMPID,@DSRNO OUTPUT", new object[]
                                  { DSRHDR, DSRDTL, new SqlParameter("@EMPID", empId),  RESULT })["@DSRNO"];
                }
                else
                {
                    try
                    {
                        refmasterno = unitOfWork.ExecuteSqlForStringReturn("USP_DSR_INSERTUPDATE_UNPLANNED @DSRHDR, @DSRDTL, @EMPID,@DSRNO OUTPUT", new object[]
                                      { DSRHDR, DSRDTL, new SqlParameter("@EMPID", empId),  RESULT })["@DSRNO"];

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }






                return refmasterno;
            }

        }

        public string ApproveDSRDTL(List<DSR_DTLMaster> dsrDTLList, int userId, string mode)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                DataTable DtlDataTable = new DataTable();
                if (dsrDTLList != null)
                {
                    DtlDataTable.Columns.Add("PLANID", typeof(int));
                    DtlDataTable.Columns.Add("DTLPLANID", typeof(int));
                    DtlDataTable.Columns.Add("APPROVALREMARKS", typeof(string));

                    foreach (DSR_DTLMaster x in dsrDTLList)
                    {
                        DataRow row = DtlDataTable.NewRow();
                        row[0] = x.PLANID;
                        row[1] = x.DTLPLAN_ID;
                        row[2] = x.APPROVALREMARKS;
                        DtlDataTable.Rows.Add(row);
                    }
                }
                var DSRDTL = new SqlParameter("@DSRAPPROVAL", System.Data.SqlDbType.Structured);
                DSRDTL.TypeName = "[dbo].[DSRAPPROVAL]";
                DSRDTL.Value = DtlDataTable;

                var msg = new SqlParameter("@MSG", System.Data.SqlDbType.VarChar, 20);
                msg.Direction = ParameterDirection.Output;

                return _unitOfWork.ExecuteSqlForStringReturn("USP_DSR_FINALAPPROVAL @DSRAPPROVAL, @USERID,@ACTIONAME, @MSG OUTPUT", new object[]
                                     {DSRDTL,new SqlParameter("@USERID",userId),new SqlParameter("@ACTIONAME",mode),msg})["@MSG"];
            }
        }

        /// <summary>
        /// Same repository lookup and mapping as GetPlandtlByPlanDtlId.
        /// </summary>
        public DSR_DTLMaster GetById(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var result = unitOfWork.Repository<DSR_DTL>().GetById(id);
                return mapper.Map<DSR_DTLMaster>(result);
            }
        }
        /// <summary>
        /// Reads through USP_GetdsrdtlByDsrDtlId_View; FirstOrDefault returns null when the
        /// procedure gives no row and ignores any rows after the first.
        /// </summary>
        public DSR_DTLMaster GetdsrdtlByDsrDtlId_View(int DsrDtlId)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {


                var DSRdtl = unitOfWork.Repository<DSR_DTLMaster>().GetEntityByExecuteSql("USP_GetdsrdtlByDsrDtlId_View @DsrDtlId", new object[] {
                   new SqlParameter("@DsrDtlId",DsrDtlId)
                }).FirstOrDefault();

                return DSRdtl;
            }

        }
    }
}
