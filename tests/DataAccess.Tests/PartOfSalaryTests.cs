/*
 * Integration tests for PartOfSalaryDB, built on EmployeeTests' plant, employee, user and
 * parameterized Sql helpers, with names from GeographyTests.Unique. An entry is a header per
 * employee and financial year with one allowance line per month. A salary bill is a header with
 * expense lines, written by one method whose last argument ("INSERT", "UPDATE" or "DELETE") picks
 * the action. The approval test inserts an approval function and header and uses AddFieldRoleHier
 * to route bills on screen 1 to one user.
 */
using BusinessObject;
using DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Part-of-salary entries, their Excel import and salary bills with their approval, called as the DMS web site calls them.
    public class PartOfSalaryTests
    {
        static int NewYear(string name) =>
            EmployeeTests.Sql("insert into dbo.mst_finacialyer (finacialyear, isactive) values (@p0, 'Y') returning finacialid", name);

        static int NewAccount(string name) =>
            EmployeeTests.Sql("insert into dbo.cm_account (accountname, isactive) values (@p0, 'Y') returning accountid", name);

        /// <summary>
        /// With the default ids 0 the line is new. Passing an existing POSDTLID and POS_ID makes a
        /// later save update that line, as the first test shows.
        /// </summary>
        static POSDTLMaster Month(int month, decimal amount, int account, int posId = 0, int id = 0) =>
            new POSDTLMaster { POSDTLID = id, POS_ID = posId, MONTH = month, AMOUNT = amount, ACCOUNTID = account, REMARKS = "r" };

        /// <summary>
        /// A single-month expense line with header id 0 and the given status.
        /// </summary>
        static POS_Bill_DtlMaster Detail(int account, int month, decimal amount, int status) => new POS_Bill_DtlMaster
        {
            POSBILLHDR_ID = 0, ACCOUNTID = account, FROMMONTH = month, TOMONTH = month, EXPAMOUNT = amount, RECEIPTDATE = DateTime.Today,
            RECIVEDBYID = 1, STATUS = status, REMARKS = "", CREATEDDATE = DateTime.Now, CREATEDBY = "t", MODIFIEDBY = "t"
        };

        /// <summary>
        /// Adds a bill with two lines, months 4 and 5, each for the amount, so the bill totals
        /// twice the amount: 50 gives 100. The bill is found by the code AddPartOfSalaryBill
        /// returns.
        /// </summary>
        static int NewBill(int emp, int year, int account, int status, decimal amount)
        {
            string code = new PartOfSalaryDB().AddPartOfSalaryBill(
                new POS_Bill_HdrMaster { POSBILLCODE = "", REFDATE = DateTime.Today, EMPID = emp, FINANCIALYEARID = year, REMARKS = "bill", CREATORID = 1, CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t", ATTACHMENT = "" },
                new List<POS_Bill_DtlMaster>
                {
                    Detail(account, 4, amount, status),
                    Detail(account, 5, amount, status),
                }, "INSERT");
            return new PartOfSalaryDB().GetAllPOSBill().Single(b => b.POSBILLCODE == code).POSBILLHDRID;
        }

        [Fact]
        public void EntryIsAddedWithItsMonthsEditedAndListedForThePlant()
        {
            int plant = EmployeeTests.NewPlant();
            int emp = EmployeeTests.NewEmployee(plant), user = EmployeeTests.NewUser(emp);
            int year = NewYear(GeographyTests.Unique("FY")), account = NewAccount(GeographyTests.Unique("Fuel"));
            new PartOfSalaryDB().AddPartOfSalary(new POSHDRMaster { EMPID = emp, FINACIALYEAR = year, ISACTIVE = "Y", CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" },
                new List<POSDTLMaster> { Month(4, 100m, account), Month(5, 200m, account) });

            // GetAllPOS lists entries by the user's plant, and this user belongs to the employee.
            POSHDRMaster entry = new PartOfSalaryDB().GetAllPOS(user).Single(p => p.EMPID == emp);
            // The plant comes from the employee, not from the header.
            Assert.Equal(plant, entry.PLANTID);
            // A user of an unrelated plant does not see the entry.
            Assert.DoesNotContain(new PartOfSalaryDB().GetAllPOS(EmployeeTests.NewUser(EmployeeTests.NewEmployee(EmployeeTests.NewPlant()))), p => p.POSID == entry.POSID);
            Assert.Contains(new PartOfSalaryDB().GetAllFinancialYearByStatus("Y"), y => y.FINACIALID == year);

            // Saved again: one month's amount changes and a month is added.
            POSDTLMaster april = new PartOfSalaryDB().GetAllPOSDetailByPOSID(entry.POSID).Single(d => d.MONTH == 4);
            entry.MODIFIEDBY = "m";
            // April keeps its POSDTLID, so its amount changes to 150. June has id 0 and is added.
            new PartOfSalaryDB().AddPartOfSalary(entry, new List<POSDTLMaster> { Month(4, 150m, account, entry.POSID, april.POSDTLID), Month(6, 300m, account, entry.POSID) });
            // May was not passed, yet keeps its 200: the save does not delete lines left out of
            // the list.
            Assert.Equal(new[] { 150m, 200m, 300m }, new PartOfSalaryDB().GetAllPOSDetailByPOSID(entry.POSID).OrderBy(d => d.MONTH).Select(d => d.AMOUNT.Value));

            entry.ISACTIVE = "N";
            new PartOfSalaryDB().UpdateEmpExpDetail(entry);
            Assert.Equal("N", new PartOfSalaryDB().GetByPOSID(entry.POSID).ISACTIVE);
        }

        [Fact]
        public void DuplicateEntriesAndExpensesAreChecked()
        {
            int emp = EmployeeTests.NewEmployee(EmployeeTests.NewPlant());
            int year = NewYear(GeographyTests.Unique("FY")), account = NewAccount(GeographyTests.Unique("Phone"));
            new PartOfSalaryDB().AddPartOfSalary(new POSHDRMaster { EMPID = emp, FINACIALYEAR = year, ISACTIVE = "Y", CREATEDBY = "t", CREATEDDATE = DateTime.Now, MODIFIEDBY = "t" },
                new List<POSDTLMaster> { Month(4, 100m, account), Month(5, 200m, account) });
            int posId = new PartOfSalaryDB().GetAllPOS(EmployeeTests.NewUser(emp)).Single(p => p.EMPID == emp).POSID;

            var db = new PartOfSalaryDB();
            // With id 0 the existing entry counts as a duplicate. With its own id, below, it does
            // not.
            Assert.True(db.ValidateDuplicateEmployee(emp, year, 0));
            Assert.False(db.ValidateDuplicateEmployee(emp, year, posId));
            // An amount over the months' allowance (300) is flagged; one within it is not.
            Assert.True(db.ValidateEmpExpense(emp, year, 4, 5, account, 301));
            Assert.False(db.ValidateEmpExpense(emp, year, 4, 5, account, 300));
            // A month range with a month that has no allowance is flagged.
            Assert.True(db.ValidateEmpExpenseExist(emp, year, account, 4, 6));
            Assert.False(db.ValidateEmpExpenseExist(emp, year, account, 4, 5));
        }

        [Fact]
        public void ExcelImportAddsAndUpdatesEntries()
        {
            int plant = EmployeeTests.NewPlant();
            int emp = EmployeeTests.NewEmployee(plant);
            string code = new EmployeeDB().GetByEmployeeId(emp).EMPCODE, yearName = GeographyTests.Unique("FY"), accountName = GeographyTests.Unique("Rent");
            int year = NewYear(yearName), account = NewAccount(accountName);
            DataTable rows = new DataTable();
            // All columns are untyped, so every cell, month and amount included, is text.
            foreach (string column in new[] { "EMPCODE", "FINACIALYEAR", "ACCOUNTNAME", "MONTH", "AMOUNT", "REMARKS" }) rows.Columns.Add(column);
            rows.Rows.Add(code, yearName, accountName, "4", "100", "x");
            // "nobody" matches no employee. The import returns a single entry, so this row yields
            // none.
            rows.Rows.Add("nobody", yearName, accountName, "4", "100", "x");

            POSHDRMaster entry = new PartOfSalaryDB().POS_ExcelImport(rows, "t").Single();
            // The imported header carries the employee, the year found by name, and the employee's
            // plant.
            Assert.Equal(new int?[] { emp, year, plant }, new[] { entry.EMPID, entry.FINACIALYEAR, entry.PLANTID });

            // A second import sets the month's amount on the same entry and adds another month.
            rows.Rows[0]["AMOUNT"] = "120";
            rows.Rows.Add(code, yearName, accountName, "5", "80", "y");
            // Re-importing finds the same entry by employee and year instead of adding one.
            Assert.Equal(entry.POSID, new PartOfSalaryDB().POS_ExcelImport(rows, "t").Single().POSID);
            // Month 4 now holds 120 from the changed row, and month 5 the added 80.
            Assert.Equal(new[] { 120m, 80m }, new PartOfSalaryDB().GetAllPOSDetailByPOSID(entry.POSID).OrderBy(d => d.MONTH).Select(d => d.AMOUNT.Value));
        }

        [Fact]
        public void SalaryBillIsNumberedEditedAndDeleted()
        {
            int plant = EmployeeTests.NewPlant();
            int emp = EmployeeTests.NewEmployee(plant), year = NewYear(GeographyTests.Unique("FY")), account = NewAccount(GeographyTests.Unique("Fuel"));
            int id = NewBill(emp, year, account, 1, 50m);

            POS_Bill_HdrMaster bill = new PartOfSalaryDB().GetByPOSBILLHDRID(id);
            // The code is "POS" plus the header id padded to six digits: id 42 gives "POS000042".
            Assert.Equal("POS" + id.ToString("000000"), bill.POSBILLCODE);
            Assert.Equal(plant, bill.PLANTID);
            Assert.True(new PartOfSalaryDB().ValidateEmpSalaryBillExist(emp, year, 0));
            // With the bill's own id, the existing bill is not flagged.
            Assert.False(new PartOfSalaryDB().ValidateEmpSalaryBillExist(emp, year, id));

            // An update keeps the listed detail with its new amount and drops the other.
            List<POS_Bill_DtlMaster> details = new PartOfSalaryDB().GetAllPOSBillDetailByPOSBILLID(id).OrderBy(d => d.FROMMONTH).ToList();
            details[0].EXPAMOUNT = 75m;
            bill.REMARKS = "edited";
            // Only month 4 is sent, at 75. The update returns the bill's code.
            Assert.Equal(bill.POSBILLCODE, new PartOfSalaryDB().AddPartOfSalaryBill(bill, details.Take(1).ToList(), "UPDATE"));
            Assert.Equal("edited", new PartOfSalaryDB().GetByPOSBILLHDRID(id).REMARKS);
            // Month 5 is gone: the update keeps only the lines it is given.
            Assert.Equal(new[] { 75m }, new PartOfSalaryDB().GetAllPOSBillDetailByPOSBILLID(id).Select(d => d.EXPAMOUNT.Value));

            // DELETE with an empty detail list removes the header as well, so the lookup returns
            // null.
            new PartOfSalaryDB().AddPartOfSalaryBill(bill, new List<POS_Bill_DtlMaster>(), "DELETE");
            Assert.Null(new PartOfSalaryDB().GetByPOSBILLHDRID(id));
        }

        [Fact]
        public void SalaryBillIsApprovedOnItsScreenByTheFieldRoleHolder()
        {
            int fnc = EmployeeTests.Sql("insert into dbo.mst_approval_fnc (code, name) values ('POS', 'Part of salary') returning fnc_id");
            string role = GeographyTests.Unique("R");
            // A level-1 approval header for the function with a unique field role and status
            // number 1.
            EmployeeTests.Sql("insert into dbo.mst_approval_hdr (fnc_id, field_role, approvallevel, isactive, status_number) values (@p0, @p1, 1, 'Y', 1)", fnc, role);
            // Both users are created without an employee. Only the first gets the role below.
            int approver = EmployeeTests.NewUser(null), other = EmployeeTests.NewUser(null);
            // The role is mapped to the approver's id, passed as text.
            new FieldRoleHierDB().AddFieldRoleHier(fnc, role, role, approver.ToString(), "t");

            int emp = EmployeeTests.NewEmployee(EmployeeTests.NewPlant()), account = NewAccount(GeographyTests.Unique("Fuel"));
            int id = NewBill(emp, NewYear(GeographyTests.Unique("FY")), account, 1, 50m);
            Assert.Contains(new PartOfSalaryDB().GetAllPOSHDRListBYScreenNumber(1, approver), b => b.POSBILLHDRID == id);
            // The other user holds no role for the function, so screen 1 does not list the bill
            // for them.
            Assert.DoesNotContain(new PartOfSalaryDB().GetAllPOSHDRListBYScreenNumber(1, other), b => b.POSBILLHDRID == id);

            // The bill's account is offered with its total; approving moves its details to status 2.
            POSBillApprovalHdr row = new PartOfSalaryDB().GetAllPOSBillForApprovalByBILLHdrID(id).Single();
            // Both lines are on one account, so the approval row totals 2 × 50 = 100, at detail
            // status 1.
            Assert.Equal(new object[] { account, 100m, 1 }, new object[] { row.ACCOUNTID, row.APPROVEDAMOUNT, row.POSBillDTLStatus });
            row.APPROVEDBYID = approver; row.APPROVEDSTATUS = 2; row.REMARKS = "ok"; row.CREATEDBY = "t";
            // Approving with status 2 applies to every detail line of the row's account.
            new PartOfSalaryDB().ApprovePOSSalaryBill(new List<POSBillApprovalHdr> { row });

            Assert.All(new PartOfSalaryDB().GetAllPOSBillDetailByPOSBILLID(id), d => Assert.Equal(2, d.STATUS));
            // With its details at status 2, the bill leaves screen 1.
            Assert.DoesNotContain(new PartOfSalaryDB().GetAllPOSHDRListBYScreenNumber(1, approver), b => b.POSBILLHDRID == id);
            POSBillApprovalHdr approved = new PartOfSalaryDB().GetAllPOSBillForApprovalByBILLHdrID(id).Single();
            // A fresh read returns the approver, remarks and status 2 stored by the approval.
            Assert.Equal(new object[] { approver, "ok", 2 }, new object[] { approved.APPROVEDBYID, approved.REMARKS, approved.POSBillDTLStatus });
        }
    }
}
