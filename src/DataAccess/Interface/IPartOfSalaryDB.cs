/*
 * Declares data access for a header type POSHDRMaster with POSDTLMaster detail lines, and a second
 * header-and-detail pair for POS bills with an approval step. Each pair has writers, lookups by id
 * and checks that return bool. A DataTable import path creates headers in bulk.
 */
using BusinessObject;
using System.Collections.Generic;
using System.Data;

namespace DataAccess.Interface
{
    public interface IPartOfSalaryDB
    {
        List<POSHDRMaster> GetAllPOS(int UserId);

        /// <summary>
        /// Takes the header and its detail lines in one call, so a caller supplies a whole record
        /// at once.
        /// </summary>
        void AddPartOfSalary(POSHDRMaster poshdrmaster, List<POSDTLMaster> posdtllist);

        POSHDRMaster GetByPOSID(int POSID);

        List<FinancialYearMaster> GetAllFinancialYearByStatus(string status);

        List<POSDTLMaster> GetAllPOSDetailByPOSID(int POSID);

        void UpdateEmpExpDetail(POSHDRMaster poshdrmaster);

        bool ValidateDuplicateEmployee(int EmployeeId, int FinancialYear, int POSID);

        #region importExcel

        /// <summary>
        /// Takes the rows as a DataTable plus the creating user as text, and returns the header
        /// objects that result.
        /// </summary>
        List<POSHDRMaster> POS_ExcelImport(DataTable EmpExptbl, string CreatedBy);

        #endregion

        #region  POS Bill

        List<POS_Bill_HdrMaster> GetAllPOSBill();

        /// <summary>
        /// Unlike AddPartOfSalary, this returns a string and also takes an ActionName along with
        /// the header and its detail list.
        /// </summary>
        string AddPartOfSalaryBill(POS_Bill_HdrMaster posbillhdrmaster,List<POS_Bill_DtlMaster> posbilldtlmaster, string ActionName);

        POS_Bill_HdrMaster GetByPOSBILLHDRID(int PosBillHdrId);

        List<POS_Bill_DtlMaster> GetAllPOSBillDetailByPOSBILLID(int PosBillHdrId);

        bool ValidateEmpSalaryBillExist(int EmployeeId, int FinancialYearId, int POSBILLHDRID);

        bool ValidateEmpExpense(int EmployeeId, int FinancialYearId, int FromMonth, int ToMonth, int AccountId, int Amount);
        
        bool ValidateEmpExpenseExist(int EmployeeId, int FinancialYearId, int AccountId, int FromMonth, int ToMonth);

        List<POS_Bill_HdrMaster> GetAllPOSHDRListBYScreenNumber(int ScreenNo, int User_Id);

        List<POSBillApprovalHdr> GetAllPOSBillForApprovalByBILLHdrID(int PosBillHdrId);

        void ApprovePOSSalaryBill(List<POSBillApprovalHdr> objlist);

        #endregion
    }
}
