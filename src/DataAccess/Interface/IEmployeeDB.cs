/*
 * Declares employee data access: add and update of an employee together with an address list,
 * lookups by id, email or department, lists by user, status or dealer area, and a set of
 * uniqueness checks. Each check pairs the value being tested with an employee id.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IEmployeeDB
    {
        List<EmployeeMaster> GetAllEmployee();
        void AddEmployee(EmployeeMaster employee, List<Employee_Address> addressList);
        /// <summary>
        /// Update takes the same address list form as AddEmployee, though GetEmployeeAddressByEmpId
        /// returns a single address.
        /// </summary>
        void UpdateEmployee(EmployeeMaster employeemaster, List<Employee_Address> addressList);
        EmployeeMaster GetByEmployeeId(int EmployeeId);
        Employee_Address GetEmployeeAddressByEmpId(int EmployeeId);
        List<EmployeeMaster> GetAllEmployeeList(int userId);
        List<EmployeeMaster> GetAllEmployeeByStatus(string status);
        /// <summary>
        /// Despite the method name, the value checked is passed as employeeCode.
        /// </summary>
        bool IsEmployeeNameAllow(string employeeCode, int employeeId);
        bool IsEmployeeMobileNumberAllow(string mobileNumber, int employeeId);
        bool IsEmployeeEmailAllow(string email, int employeeId);
        bool IsEmployeeBankACNoAllow(string bankAcNo, int employeeId);
        bool IsEmployeePFNoAllow(string PFNo, int employeeId);
        bool IsEmployeePANNoAllow(string PANNo, int employeeId);
        List<EmployeeMaster> GetAllEmpDetailByDeptId(int DepertmentId);
        /// <summary>
        /// depId is nullable, so the department filter is optional.
        /// </summary>
        List<EmployeeMaster> GetAllEmployeeOfDealerArea(int criteriaid, string criteria,int? depId);
        EmployeeMaster GetByEmailId(string EmailId);
        //for sales/acop controller
        EmployeeMaster GetEmpDtlByEmployeeId(int EmployeeId);
    }
}
