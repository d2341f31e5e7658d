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
        static IMapper mapper = MapperSetting.Current.Setting;
        #endregion


        public void Insert(DSR_DTLMaster dsrdtlmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var dsrdtlmasters = mapper.Map<DSR_DTL>(dsrdtlmaster);
                unitOfWork.Repository<DSR_DTL>().Insert(dsrdtlmasters);
                unitOfWork.Save();
            }
        }
        public void Update(DSR_DTLMaster dsrdtlmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var dsrdtlmasters = mapper.Map<DSR_DTL>(dsrdtlmaster);
                unitOfWork.Repository<DSR_DTL>().Update(dsrdtlmasters);
                unitOfWork.Save();
            }
        }
        public List<DSR_DTLMaster> GetAlldsr_dtllist()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                List<DSR_DTL> dsrdtlmasters = unitOfWork.Repository<DSR_DTL>().GetAll().ToList();
                return mapper.Map<List<DSR_DTL>, List<DSR_DTLMaster>>(dsrdtlmasters);
            }
        }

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
                return unitOfWork.ExecuteSqlForStringReturn("USP_DSR_FILLACTUAL @PLANID, @CHECKINTIME,@CHECKOUTTIME,@MODIFIEDBY,@MODIFIEDDATE,@ACTUAL_REMARKS, @DSRSTATUS OUTPUT", new object[]
                              {  PLANID1, CHECKINTIME,CHECKOUTTIME,MODIFIEDBY,MODIFIEDDATE,ACTUAL_REMARKS,  RESULT})["@DSRSTATUS"];
            }
        }
        public List<DSR_DTLMaster> GetAlldsr_dtllist(string PLANCODE)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                return unitOfWork.Repository<DSR_DTLMaster>().GetEntityByExecuteSql("USP_DTL_GETALLDSRDTLPLANCODE @PLANCODE", new object[] {
                   new SqlParameter("@PLANCODE",PLANCODE)
                }).ToList();
            }


        }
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

                DataTable dtPartTable = new DataTable();
                DataTable DTLdtPartTable = new DataTable();



                if (dsrhdrMaster != null)
                {
                    dtPartTable.Columns.Add("PLANID", typeof(int));
                    dtPartTable.Columns.Add("PLANCODE", typeof(string));
                    dtPartTable.Columns.Add("PLANDATE", typeof(string));
                    dtPartTable.Columns.Add("CREATEDBY", typeof(string));
                    dtPartTable.Columns.Add("CREATEDDATE", typeof(string));
                    dtPartTable.Columns.Add("MODIFIEDBY", typeof(string));
                    dtPartTable.Columns.Add("MODIFIEDDATE", typeof(string));
                    dtPartTable.Columns.Add("DAYTYPEID", typeof(int));
                    dtPartTable.Columns.Add("CREATERID", typeof(int));
                    dtPartTable.Columns.Add("STATUS", typeof(int));
                    dtPartTable.Columns.Add("REMARKS", typeof(string));

                    DataRow row = dtPartTable.NewRow();
                    row[0] = dsrhdrMaster.PLANID;
                    row[1] = dsrhdrMaster.PLANCODE;
                    row[2] = Convert.ToDateTime(dsrhdrMaster.PLANDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    row[3] = dsrhdrMaster.CREATEDBY;
                    row[4] = Convert.ToDateTime(dsrhdrMaster.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    row[5] = dsrhdrMaster.MODIFIEDBY;
                    row[6] = Convert.ToDateTime(dsrhdrMaster.MODIFIEDDATE ?? dsrhdrMaster.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    row[7] = dsrhdrMaster.DAYTYPEID;
                    row[8] = dsrhdrMaster.CREATERID;
                    row[9] = dsrhdrMaster.STATUS == null ? 1 : 1;
                    row[10] = dsrhdrMaster.REMARKS;
                    dtPartTable.Rows.Add(row);

                }
                if (dsrdtlMasterList != null)
                {

                    DTLdtPartTable.Columns.Add("DTLPLAN_ID", typeof(int));
                    DTLdtPartTable.Columns.Add("PLANID", typeof(string));
                    DTLdtPartTable.Columns.Add("PURPOSE", typeof(string));
                    DTLdtPartTable.Columns.Add("CITYID", typeof(int));
                    DTLdtPartTable.Columns.Add("PROSPECTTYPEID", typeof(int));
                    DTLdtPartTable.Columns.Add("PROSPECTNAME", typeof(string));
                    DTLdtPartTable.Columns.Add("SHOPNO", typeof(string));
                    DTLdtPartTable.Columns.Add("CONTACTPERSON", typeof(string));
                    DTLdtPartTable.Columns.Add("CONTACTNUMBER", typeof(string));
                    DTLdtPartTable.Columns.Add("MOBILE", typeof(string));
                    DTLdtPartTable.Columns.Add("MARKETNAME", typeof(string));
                    DTLdtPartTable.Columns.Add("PLANINTIME", typeof(string));
                    DTLdtPartTable.Columns.Add("PLANTOUTTIME", typeof(string));
                    DTLdtPartTable.Columns.Add("CHECKINTIME", typeof(string));
                    DTLdtPartTable.Columns.Add("CHECKOUTTIME", typeof(string));
                    DTLdtPartTable.Columns.Add("IS_PALNNEDVISIT", typeof(string));
                    DTLdtPartTable.Columns.Add("STATUSNUMBER", typeof(int));
                    DTLdtPartTable.Columns.Add("REMARKS", typeof(string));
                    DTLdtPartTable.Columns.Add("CREATEDBY", typeof(string));
                    DTLdtPartTable.Columns.Add("CREATEDDATE", typeof(string));
                    DTLdtPartTable.Columns.Add("MODIFIEDBY", typeof(string));
                    DTLdtPartTable.Columns.Add("MODIFIEDDATE", typeof(string));
                    DTLdtPartTable.Columns.Add("CustomerID", typeof(int));
                    DTLdtPartTable.Columns.Add("ACTUALREMARKS", typeof(string));

                    DTLdtPartTable.Columns.Add("SHOPADDRESS", typeof(string));
                    DTLdtPartTable.Columns.Add("MARKETVISITTYPE", typeof(string));

                    foreach (DSR_DTLMaster Syncpart in dsrdtlMasterList)
                    {
                        DataRow rowdtl = DTLdtPartTable.NewRow();
                        rowdtl[0] = Syncpart.DTLPLAN_ID;
                        rowdtl[1] = Syncpart.PLANID;
                        rowdtl[2] = Syncpart.PURPOSE;
                        rowdtl[3] = Syncpart.CITYID;
                        rowdtl[4] = Syncpart.PROSPECTTYPEID == null ? 0 : Syncpart.PROSPECTTYPEID;
                        rowdtl[5] = Syncpart.PROSPECTNAME;
                        rowdtl[6] = Syncpart.SHOPNO;
                        rowdtl[7] = Syncpart.CONTACTPERSON;
                        rowdtl[8] = Syncpart.CONTACTNUMBER;
                        rowdtl[9] = Syncpart.MOBILE;
                        rowdtl[10] = Syncpart.MARKETNAME;
                        rowdtl[11] = Syncpart.PLANINTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(Syncpart.PLANINTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[12] = Syncpart.PLANTOUTTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(Syncpart.PLANTOUTTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[13] = Syncpart.CHECKINTIME == null || Syncpart.CHECKINTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(Syncpart.CHECKINTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[14] = Syncpart.CHECKOUTTIME == null || Syncpart.CHECKOUTTIME == DateTime.MinValue ? string.Empty : Convert.ToDateTime(Syncpart.CHECKOUTTIME).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[15] = Syncpart.IS_PALNNEDVISIT;
                        rowdtl[16] = Syncpart.STATUSNUMBER == null ? 0 : Syncpart.STATUSNUMBER;
                        rowdtl[17] = Syncpart.REMARKS;
                        rowdtl[18] = Syncpart.CREATEDBY;
                        rowdtl[19] = Convert.ToDateTime(Syncpart.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[20] = Syncpart.MODIFIEDBY;
                        rowdtl[21] = Convert.ToDateTime(Syncpart.MODIFIEDDATE ?? Syncpart.CREATEDDATE).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        rowdtl[22] = Syncpart.CustomerID == null ? 0 : Syncpart.CustomerID;
                        rowdtl[23] = Syncpart.ACTUAL_REMARKS;
                        rowdtl[24] = Syncpart.SHOPADDRESS;
                        rowdtl[25] = Syncpart.MARKETVISITTYPE;
                        DTLdtPartTable.Rows.Add(rowdtl);
                    }


                }
                var RESULT = new SqlParameter("@DSRNO", System.Data.SqlDbType.VarChar, 30);
                RESULT.Direction = ParameterDirection.Output;

                var DSRHDR = new SqlParameter("@DSRHDR", System.Data.SqlDbType.Structured);
                DSRHDR.TypeName = "[dbo].[DSRHDR]";
                DSRHDR.Value = dtPartTable;

                var DSRDTL = new SqlParameter("@DSRDTL", System.Data.SqlDbType.Structured);
                DSRDTL.TypeName = "[dbo].[DSRDTL]";
                DSRDTL.Value = DTLdtPartTable;
                string refmasterno = "";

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

        public DSR_DTLMaster GetById(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var result = unitOfWork.Repository<DSR_DTL>().GetById(id);
                return mapper.Map<DSR_DTLMaster>(result);
            }
        }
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
