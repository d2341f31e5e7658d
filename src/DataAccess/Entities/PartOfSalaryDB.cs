/*
 * Moves part-of-salary records between business objects and the database, for two record kinds:
 * yearly salary part headers with monthly detail rows, and bills claimed against them with detail
 * rows and approvals. Inserts and updates are mostly sent to stored procedures as header and
 * detail DataTables passed as table-valued parameters. Reads and checks either query repositories
 * and map entities to business objects with the shared AutoMapper instance, or run stored
 * procedures that return business objects directly. Each method opens and disposes its own unit of
 * work, so no database state carries over between calls and the methods can be called in any
 * order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Model;
using System.Data.SqlClient;
using DataAccess.Generic;
using AutoMapper;
using BusinessObject;



namespace DataAccess.Entities
{
    /// <summary>
    /// Each public method opens its own unit of work, and the only state held by the class is the
    /// static mapper.
    /// </summary>
    public class PartOfSalaryDB : Interface.IPartOfSalaryDB
    {
        /// <summary>
        /// One mapper instance, taken once from the global setting, is shared by every instance of
        /// this class and used for all entity/business-object conversions below.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Sends one salary part header and its detail rows to POS_INSERTUPDATE in a single call.
        /// posdtllist must not be null, because the foreach would throw; an empty list sends an
        /// empty detail table.
        /// </summary>
        public void AddPartOfSalary(BusinessObject.POSHDRMaster poshdrmaster, List<BusinessObject.POSDTLMaster> posdtllist)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                DataTable HDRtbl = new DataTable();
                DataTable DTLtbl = new DataTable();

                // With a null header, HDRtbl stays without columns or rows and is still passed as
                // @POSHDR.
                if (poshdrmaster != null)
                {
                    // A DataTable used as a table-valued parameter is matched to the server type
                    // by column position, so this column order must match [dbo].[POSHDR]; the
                    // column names are only local.
                    HDRtbl.Columns.Add("POSID", typeof(int));
                    HDRtbl.Columns.Add("EMPID", typeof(int));
                    HDRtbl.Columns.Add("FINACIALYEAR", typeof(int));
                    HDRtbl.Columns.Add("ISACRIVE", typeof(string));
                    HDRtbl.Columns.Add("CREATEDBY", typeof(string));
                    HDRtbl.Columns.Add("CREATEDDATE", typeof(DateTime));
                    HDRtbl.Columns.Add("MODIFIEDBY", typeof(string));
                    HDRtbl.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                    DataRow HDRrow = HDRtbl.NewRow();

                    HDRrow["POSID"] = poshdrmaster.POSID;
                    HDRrow["EMPID"] = poshdrmaster.EMPID;
                    HDRrow["FINACIALYEAR"] = poshdrmaster.FINACIALYEAR;
                    HDRrow["ISACRIVE"] = poshdrmaster.ISACTIVE;
                    HDRrow["CREATEDBY"] = poshdrmaster.CREATEDBY;
                    HDRrow["CREATEDDATE"] = poshdrmaster.CREATEDDATE;
                    HDRrow["MODIFIEDBY"] = poshdrmaster.MODIFIEDBY;
                    // MODIFIEDDATE is always stamped with the local server time here, whatever the
                    // header object carries.
                    HDRrow["MODIFIEDDATE"] = DateTime.Now;

                    HDRtbl.Rows.Add(HDRrow);
                }

                // Same positional rule: these six columns must line up with [dbo].[POSDTL].
                DTLtbl.Columns.Add("POSDTLID", typeof(int));
                DTLtbl.Columns.Add("POSID", typeof(int));
                DTLtbl.Columns.Add("MONTH", typeof(string));
                DTLtbl.Columns.Add("AMOUNT", typeof(decimal));
                DTLtbl.Columns.Add("ACCOUNTID", typeof(int));
                DTLtbl.Columns.Add("REMARKS", typeof(string));



                foreach (var item in posdtllist)
                {
                    DataRow DTLrow = DTLtbl.NewRow();
                    DTLrow["POSDTLID"] = item.POSDTLID;
                    // Each detail carries its own header id (POS_ID); the rows are not linked to
                    // HDRtbl here.
                    DTLrow["POSID"] = item.POS_ID;
                    DTLrow["MONTH"] = item.MONTH;
                    DTLrow["AMOUNT"] = item.AMOUNT;
                    DTLrow["ACCOUNTID"] = item.ACCOUNTID;
                    DTLrow["REMARKS"] = item.REMARKS;
                 



                    DTLtbl.Rows.Add(DTLrow);
                }



                SqlParameter paramHDR = new SqlParameter("@POSHDR", SqlDbType.Structured);
                paramHDR.TypeName = "[dbo].[POSHDR]";
                paramHDR.Value = HDRtbl;

                SqlParameter paramDTL = new SqlParameter("@POSDTL", SqlDbType.Structured);
                paramDTL.TypeName = "[dbo].[POSDTL]";
                paramDTL.Value = DTLtbl;



                // The returned output values are discarded; only the side effect of the procedure
                // matters here.
                uow.ExecuteSqlForStringReturn("POS_INSERTUPDATE @POSHDR, @POSDTL", new object[] { paramHDR, paramDTL });
            }
        }

        /// <summary>
        /// Looks up a header by primary key and maps it to a business object.
        /// </summary>
        public POSHDRMaster GetByPOSID(int POSID)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                POS_HDR pos_hdr = uow.Repository<POS_HDR>().GetById(POSID);
                POSHDRMaster objHDR = mapper.Map<BusinessObject.POSHDRMaster>(pos_hdr);
                return objHDR;


            }
        }

        /// <summary>
        /// Maps the business object back to an entity and saves it through the repository; every
        /// mapped field is written, so the caller must supply a complete header.
        /// </summary>
        public void UpdateEmpExpDetail(BusinessObject.POSHDRMaster poshdrmaster)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                POS_HDR ObjpossalaryHdr = mapper.Map<BusinessObject.POSHDRMaster, DataAccess.Model.POS_HDR>(poshdrmaster);
                uow.Repository<POS_HDR>().Update(ObjpossalaryHdr);
                uow.Save();

            }
        }

        /// <summary>
        /// Loads every bill header into memory before mapping; there is no filter.
        /// </summary>
        public List<POS_Bill_HdrMaster> GetAllPOSBill()
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                var Result = uow.Repository<DataAccess.Model.POS_BILL_HDR>().GetAll().ToList();

                return mapper.Map<List<DataAccess.Model.POS_BILL_HDR>, List<BusinessObject.POS_Bill_HdrMaster>>(Result);
            }
        }

        /// <summary>
        /// Part of Salary Bill Add,Update,Delete
        /// </summary>
        public string AddPartOfSalaryBill(BusinessObject.POS_Bill_HdrMaster posbillhdrmaster, List<BusinessObject.POS_Bill_DtlMaster> posbilldtlmaster, string ActionName)
        {
            // Adds, updates or deletes a bill according to ActionName, and returns the bill code
            // the procedure writes back. posbilldtlmaster must not be null.
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {

                DataTable HDRtbl = new DataTable();
                DataTable DTLtbl = new DataTable();

                if (posbillhdrmaster != null)
                {
                    // Column order must match [dbo].[POSBILLHDR] by position; a null header leaves
                    // this table without columns or rows.
                    HDRtbl.Columns.Add("POSBILLHDRID", typeof(int));
                    HDRtbl.Columns.Add("POSBILLCODE", typeof(string));
                    HDRtbl.Columns.Add("REFDATE", typeof(DateTime));
                    HDRtbl.Columns.Add("EMPID", typeof(int));
                    HDRtbl.Columns.Add("FINANCIALYEARID", typeof(int));
                    HDRtbl.Columns.Add("REMARKS", typeof(string));
                    HDRtbl.Columns.Add("CREATORID", typeof(int));
                    HDRtbl.Columns.Add("CREATEDDATE", typeof(DateTime));
                    HDRtbl.Columns.Add("CREATEDBY", typeof(string));
                    HDRtbl.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                    HDRtbl.Columns.Add("MODIFIEDBY", typeof(string));
                    HDRtbl.Columns.Add("ATTACHMENT", typeof(string));
                    DataRow HDRrow = HDRtbl.NewRow();

                    HDRrow["POSBILLHDRID"] = posbillhdrmaster.POSBILLHDRID;
                    HDRrow["POSBILLCODE"] = posbillhdrmaster.POSBILLCODE;
                    HDRrow["REFDATE"] = posbillhdrmaster.REFDATE;
                    HDRrow["EMPID"] = posbillhdrmaster.EMPID;
                    HDRrow["FINANCIALYEARID"] = posbillhdrmaster.FINANCIALYEARID;
                    HDRrow["REMARKS"] = posbillhdrmaster.REMARKS;
                    HDRrow["CREATORID"] = posbillhdrmaster.CREATORID;
                    HDRrow["CREATEDDATE"] = posbillhdrmaster.CREATEDDATE;
                    HDRrow["CREATEDBY"] = posbillhdrmaster.CREATEDBY;
                    // Both header and detail rows have MODIFIEDDATE overwritten with the current
                    // local time.
                    HDRrow["MODIFIEDDATE"] = DateTime.Now;
                    HDRrow["MODIFIEDBY"] = posbillhdrmaster.MODIFIEDBY;
                    HDRrow["ATTACHMENT"] = posbillhdrmaster.ATTACHMENT;

                    HDRtbl.Rows.Add(HDRrow);
                }

                // Column order must match [dbo].[POSBILLDTL] by position.
                DTLtbl.Columns.Add("POSBILLDTL", typeof(int));
                DTLtbl.Columns.Add("POSBILLHDR_ID", typeof(int));
                DTLtbl.Columns.Add("ACCOUNTID", typeof(int));
                DTLtbl.Columns.Add("FROMMONTH", typeof(int));
                DTLtbl.Columns.Add("TOMONTH", typeof(int));
                DTLtbl.Columns.Add("EXPAMOUNT", typeof(decimal));
                DTLtbl.Columns.Add("RECEIPTDATE", typeof(DateTime));
                DTLtbl.Columns.Add("RECIVEDBYID", typeof(int));
                DTLtbl.Columns.Add("STATUS", typeof(int));
                DTLtbl.Columns.Add("REMARKS", typeof(string));
                DTLtbl.Columns.Add("CREATEDDATE", typeof(DateTime));
                DTLtbl.Columns.Add("CREATEDBY", typeof(string));
                DTLtbl.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                DTLtbl.Columns.Add("MODIFIEDBY", typeof(string));




                foreach (var item in posbilldtlmaster)
                {
                    DataRow DTLrow = DTLtbl.NewRow();
                    DTLrow["POSBILLDTL"] = item.POSBILLDTL;
                    DTLrow["POSBILLHDR_ID"] = item.POSBILLHDR_ID;
                    DTLrow["ACCOUNTID"] = item.ACCOUNTID;
                    DTLrow["FROMMONTH"] = item.FROMMONTH;
                    DTLrow["TOMONTH"] = item.TOMONTH;
                    DTLrow["EXPAMOUNT"] = item.EXPAMOUNT;
                    DTLrow["RECEIPTDATE"] = item.RECEIPTDATE;
                    DTLrow["RECIVEDBYID"] = item.RECIVEDBYID;
                    DTLrow["STATUS"] = item.STATUS;
                    DTLrow["REMARKS"] = item.REMARKS;
                    DTLrow["CREATEDDATE"] = item.CREATEDDATE;
                    DTLrow["CREATEDBY"] = item.CREATEDBY;
                    DTLrow["MODIFIEDDATE"] = DateTime.Now;
                    DTLrow["MODIFIEDBY"] = item.MODIFIEDBY;





                    DTLtbl.Rows.Add(DTLrow);
                }



                // Output parameter sized to 20 characters; a longer code written by the procedure
                // would be cut to this size.
                SqlParameter paramBILLCODE = new SqlParameter("@POSBILLCODE", SqlDbType.VarChar, 20);
                paramBILLCODE.Direction = ParameterDirection.Output;

                SqlParameter paramHDR = new SqlParameter("@POSBILLHDR", SqlDbType.Structured);
                paramHDR.TypeName = "[dbo].[POSBILLHDR]";
                paramHDR.Value = HDRtbl;

                SqlParameter paramDTL = new SqlParameter("@POSBILLDTL", SqlDbType.Structured);
                paramDTL.TypeName = "[dbo].[POSBILLDTL]";
                paramDTL.Value = DTLtbl;



                // Parameters bind by name, so the array order differs from the order in the SQL
                // text without effect. The returned collection is read by the output parameter's
                // name.
                var output = uow.ExecuteSqlForStringReturn("USP_POSBILL_INSERTUPDATE @POSBILLHDR, @POSBILLDTL,@ACTIONNAME, @POSBILLCODE OUTPUT", new object[] { new SqlParameter("@ACTIONNAME", ActionName), paramHDR, paramDTL, paramBILLCODE });
                return output["@POSBILLCODE"];
            }
        }


        public List<POSHDRMaster> POS_ExcelImport(DataTable EmpExptbl, string CreatedBy)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {



                SqlParameter paramDTL = new SqlParameter("@POSEXCELIMPORT", SqlDbType.Structured);
                paramDTL.TypeName = "[dbo].[POSEXCELIMPORT]";
                paramDTL.Value = EmpExptbl;
                var data = uow.Repository<BusinessObject.POSHDRMaster>().GetEntityByExecuteSql("USP_POS_EXCELIMPORT @POSEXCELIMPORT,@CREATEDBY", new object[]
                { paramDTL,new SqlParameter("@CREATEDBY", CreatedBy) }).ToList();
                return data;


            }
        }

        /// <summary>
        /// The stored procedure chooses which headers the given user sees; no filtering happens in
        /// this method.
        /// </summary>
        public List<POSHDRMaster> GetAllPOS(int UserId)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                var data = uow.Repository<BusinessObject.POSHDRMaster>().GetEntityByExecuteSql("USP_POS_GETPOSLISTBYUSERID @USERID", new object[]
                { new SqlParameter("@USERID", UserId) }).ToList();

                return data;
            }
        }


        public List<BusinessObject.FinancialYearMaster> GetAllFinancialYearByStatus(string status)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                // When status is null or empty, ISACTIVE is compared with itself instead of with
                // status, so status does not narrow the result.
                var Result = uow.Repository<DataAccess.Model.MST_FINACIALYER>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();

                return mapper.Map<List<DataAccess.Model.MST_FINACIALYER>, List<BusinessObject.FinancialYearMaster>>(Result);
            }
        }

        public List<POSDTLMaster> GetAllPOSDetailByPOSID(int POSID)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                // All detail rows whose POS_ID equals the given header id; an unknown id yields an
                // empty list.
                var Result = uow.Repository<DataAccess.Model.POS_DTL>().GetAll().Where(m => m.POS_ID == POSID).ToList();

                return mapper.Map<List<DataAccess.Model.POS_DTL>, List<BusinessObject.POSDTLMaster>>(Result);
            }
        }

        /// <summary>
        /// Returns true when another header exists for the same employee and financial year.
        /// Passing the record's own POSID keeps an edited header from matching itself.
        /// </summary>
        public bool ValidateDuplicateEmployee(int EmployeeId, int FinancialYear, int POSID)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                // FINACIALYEAR is nullable and read through .Value inside the predicate.
                List<POS_HDR> posHdr = uow.Repository<DataAccess.Model.POS_HDR>().GetAll()
                             .Where(m => m.EMPID == EmployeeId && m.FINACIALYEAR.Value == FinancialYear && m.POSID != POSID).ToList();

                if (posHdr != null && posHdr.Count() > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Loads one bill header by primary key and maps it.
        /// </summary>
        public POS_Bill_HdrMaster GetByPOSBILLHDRID(int PosBillHdrId)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                POS_BILL_HDR pos_bill_hdr = uow.Repository<POS_BILL_HDR>().GetById(PosBillHdrId);
                return mapper.Map<BusinessObject.POS_Bill_HdrMaster>(pos_bill_hdr);
            }
        }

        /// <summary>
        /// All detail rows of one bill, mapped to business objects; an unknown id gives an empty
        /// list.
        /// </summary>
        public List<POS_Bill_DtlMaster> GetAllPOSBillDetailByPOSBILLID(int PosBillHdrId)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                var Result = uow.Repository<DataAccess.Model.POS_BILL_DTL>().GetAll().Where(m => m.POSBILLHDR_ID == PosBillHdrId).ToList();

                return mapper.Map<List<DataAccess.Model.POS_BILL_DTL>, List<BusinessObject.POS_Bill_DtlMaster>>(Result);
            }
        }

        /// <summary>
        /// chk if Employee and FinacialYear entered already with this functiionality
        /// </summary>
        public bool ValidateEmpSalaryBillExist(int EmployeeId, int FinancialYearId, int POSBILLHDRID)
        {
            // Same pattern as ValidateDuplicateEmployee, applied to bill headers: true when
            // another bill with a different POSBILLHDRID already exists for the employee and year.
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                List<POS_BILL_HDR> posBillHdr = uow.Repository<DataAccess.Model.POS_BILL_HDR>().GetAll()
                             .Where(s => s.EMPID == EmployeeId && s.FINANCIALYEARID == FinancialYearId && s.POSBILLHDRID != POSBILLHDRID).ToList();

                if (posBillHdr != null && posBillHdr.Count() > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Chk Budget Allocation of Particular Employee which particular Financial year(Acts as a MAIN Validation)
        /// </summary>
        public bool ValidateEmpExpense(int EmployeeId, int FinancialYearId, int FromMonth, int ToMonth, int AccountId, int Amount)
        {
            // Sums the allocated detail AMOUNT over the month range for one account, across all
            // headers of the employee and year. Returns true only when Amount is greater than that
            // sum. Example: matching rows of 1000 and 1500 give 2500, so Amount 3000 returns true
            // and 2500 returns false. With no matching rows the sum is 0, so any positive Amount
            // returns true.
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                // ToList runs the join before Sum, so the total is computed in memory over the
                // fetched amounts.
                var existingexpamountAsonDate = (from s in uow.Repository<DataAccess.Model.POS_HDR>().GetAll()
                                                 join detail in uow.Repository<POS_DTL>().GetAll()
                                                   on s.POSID equals detail.POS_ID
                                                 where s.EMPID == EmployeeId && s.FINACIALYEAR == FinancialYearId
                                                        && (detail.MONTH >= FromMonth && detail.MONTH <= ToMonth) && detail.ACCOUNTID == AccountId
                                                 select (detail.AMOUNT)).ToList().Sum();
                if (existingexpamountAsonDate != null)
                {
                    if (Amount > existingexpamountAsonDate)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool ValidateEmpExpenseExist(int EmployeeId, int FinancialYearId, int AccountId, int FromMonth, int ToMonth)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {

                // Number of months in the inclusive range; for FromMonth 4 and ToMonth 6 this is
                // 3.
                int MonthDiff = (ToMonth - FromMonth) + 1;

                // Collects one header per joined detail row, so each matching month row for the
                // account adds one to the count.
                var existingexpmonthsAsonDate = (from s in uow.Repository<DataAccess.Model.POS_HDR>().GetAll()
                                                 join detail in uow.Repository<POS_DTL>().GetAll()
                                                   on s.POSID equals detail.POS_ID
                                                 where s.EMPID == EmployeeId && s.FINACIALYEAR == FinancialYearId
                                                       && detail.ACCOUNTID == AccountId && (detail.MONTH >= FromMonth && detail.MONTH <= ToMonth)
                                                 select (s)).ToList();
                // Returns true when fewer rows match than there are months in the range. Example:
                // range 4 to 6 with rows only for months 4 and 5 gives 2 < 3, so true. Rows are
                // counted, not distinct months, so two rows for the same month count twice.
                if (existingexpmonthsAsonDate.Count() < MonthDiff)
                {
                    return true;
                }
                return false;
            }
        }
    

        #region POSBILL_Approval

        /// <summary>
        /// The stored procedure selects the bills for a given screen number and user, and its rows
        /// are read directly into business objects.
        /// </summary>
        public List<POS_Bill_HdrMaster> GetAllPOSHDRListBYScreenNumber(int ScreenNo, int User_Id)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                var Result = uow.Repository<BusinessObject.POS_Bill_HdrMaster>().GetEntityByExecuteSql("USP_POS_GetBillByScreenNo @ScreenNo,@UserID", new object[]
    { new SqlParameter("@ScreenNo", ScreenNo),new SqlParameter("@UserID", User_Id)}).ToList();
                return Result;
            }
        }

        /// <summary>
        /// Returns the approval rows the stored procedure builds for one bill, read directly into
        /// POSBillApprovalHdr.
        /// </summary>
        public List<POSBillApprovalHdr> GetAllPOSBillForApprovalByBILLHdrID(int PosBillHdrId)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {
                var Result = uow.Repository<POSBillApprovalHdr>().GetEntityByExecuteSql("USP_POS_GetAllBillForApprovalByBILLHdrID @PosBillHdrId", new object[]
                { new SqlParameter("@PosBillHdrId", PosBillHdrId) }).ToList();
                return Result;
            }
        }



        /// <summary>
        /// Records approvals and moves the matching bill detail rows to the approved status, then
        /// commits everything with one Save call.
        /// </summary>
        public void ApprovePOSSalaryBill(List<POSBillApprovalHdr> objlist)
        {
            using (Interface.IUnitOfWork uow = new UnitOfWork())
            {

                //Insert in Approval Table

                var approvallist = mapper.Map<List<BusinessObject.POSBillApprovalHdr>, List<DataAccess.Model.POS_BILL_APPROVAL>>(objlist);

                foreach (var approval in objlist)
                {
                    // Only detail rows of this bill and account whose current STATUS equals the
                    // approval's POSBillDTLStatus are changed; rows in any other status are left
                    // as they are.
                    var billDetails = uow.Repository<DataAccess.Model.POS_BILL_DTL>().GetAll().Where(s => s.ACCOUNTID == approval.ACCOUNTID && s.POSBILLHDR_ID == approval.POSBILLHDRID && s.STATUS == approval.POSBillDTLStatus).ToList();

                    foreach (var item in billDetails)
                    {
                        item.STATUS = approval.APPROVEDSTATUS;
                        // The approval's creator and creation date are used as the detail row's
                        // modifier and modification date.
                        item.MODIFIEDBY = approval.CREATEDBY;
                        item.MODIFIEDDATE = approval.CREATEDDATE;
                        uow.Repository<DataAccess.Model.POS_BILL_DTL>().Update(item);
                    }
                }

                // Approval rows are queued after the detail updates, and nothing reaches the
                // database until Save.
                uow.Repository<DataAccess.Model.POS_BILL_APPROVAL>().InsertRange(approvallist);

                uow.Save();

            }
        }


        #endregion


    }
}
