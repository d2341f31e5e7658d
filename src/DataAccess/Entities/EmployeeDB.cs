/*
 * Reads and writes employee records with their addresses, and checks whether an employee field
 * value is already used by another employee. Each method opens its own UnitOfWork in a using block
 * and works through that unit's generic repositories. Query results are turned into lists or
 * mapped objects before the block ends and the unit is disposed. Entities from DataAccess.Model
 * and BusinessObject types are converted both ways by one AutoMapper instance that the whole class
 * shares. Writes end with Save on the unit, while two list methods run stored procedures whose
 * rows are shaped directly as EmployeeMaster.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Model = DataAccess.Model;

namespace DataAccess.Entities
{
    public class EmployeeDB : IEmployeeDB
    {
        /// <summary>
        /// Static, so it is read from MapperSetting.Current once when the type initializes and then
        /// shared by every EmployeeDB instance and call.
        /// </summary>
        static IMapper mapper = MapperSetting.Current.Setting;

        public void AddEmployee(EmployeeMaster employee, List<Employee_Address> addressList)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.CM_EMP modelEmployee = mapper.Map<Model.CM_EMP>(employee);
                List<Model.CM_EMP_AD> modelAddress = mapper.Map<List<Model.CM_EMP_AD>>(addressList);
                // The mapped addresses are assigned as the employee's CM_EMP_AD collection before
                // the Insert, so they go to the repository with the employee rather than through
                // separate address inserts, and one Save covers the whole call.
                modelEmployee.CM_EMP_AD = modelAddress;

                unitOfWork.Repository<Model.CM_EMP>().Insert(modelEmployee);
                unitOfWork.Save();
            }
        }

        public void UpdateEmployee(EmployeeMaster employeemaster, List<Employee_Address> addressList)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.CM_EMP modelEmployee = mapper.Map<Model.CM_EMP>(employeemaster);

                List<Model.CM_EMP_AD> modelAddress = mapper.Map<List<Model.CM_EMP_AD>>(addressList);

                // The employee row is updated and saved first, then each address is updated on its
                // own and saved in a second call. Here the mapped addresses are not attached to
                // modelEmployee as they are in AddEmployee, so each one must carry the keys that
                // identify its own row.
                unitOfWork.Repository<Model.CM_EMP>().Update(modelEmployee);
                unitOfWork.Save();
                foreach (Model.CM_EMP_AD modelItem in modelAddress)
                {
                    unitOfWork.Repository<Model.CM_EMP_AD>().Update(modelItem);
                }
                unitOfWork.Save();
            }
        }

        public EmployeeMaster GetByEmployeeId(int EmployeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Looks up by primary key, so EmployeeId must be an EMP_ID value.
                CM_EMP cm_emp = unitOfWork.Repository<Model.CM_EMP>().GetById(EmployeeId);

                return mapper.Map<EmployeeMaster>(cm_emp);
            }
        }

        public EmployeeMaster GetEmpDtlByEmployeeId(int EmployeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Both joins are left joins through DefaultIfEmpty, so an employee with no
                // matching department or designation row is still returned, with that name left
                // empty.
                var empDtl = (from emp in unitOfWork.Repository<Model.CM_EMP>().GetAll()
                              join dept in unitOfWork.Repository<Model.CM_DEPARTMENT>().GetAll() on emp.DEPARTMENT_ID equals dept.DEPARTMENT_ID into depts
                              from dept in depts.DefaultIfEmpty()
                              join desig in unitOfWork.Repository<Model.CM_DESIGNATION>().GetAll() on emp.DESIGNATION_ID equals desig.DESIGNATION_ID into desigs
                              from desig in desigs.DefaultIfEmpty()
                              where emp.EMP_ID == EmployeeId
                              select new { Employee = emp, DepartmentName = dept.DEPARTMENTNAME, DesignationName = desig.DESIGNATIONNAME }).FirstOrDefault();

                // Null means no employee has that EMP_ID, and callers must handle it before
                // reading DepartmentName or DesignationName.
                if (empDtl == null)
                {
                    return null;
                }
                // Only the employee entity goes through the mapper; the two names come from the
                // joined tables and are copied onto the result by hand.
                EmployeeMaster employee = mapper.Map<EmployeeMaster>(empDtl.Employee);
                employee.DepartmentName = empDtl.DepartmentName;
                employee.DesignationName = empDtl.DesignationName;
                return employee;
            }
        }

        public Employee_Address GetEmployeeAddressByEmpId(int EmployeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                // Only the address whose ADDRESSTYPE is exactly "Registered" is read. If an
                // employee has several such rows, the first one the query returns is used.
                var address = (from emp in unitOfWork.Repository<Model.CM_EMP>().GetAll()
                               join empad in unitOfWork.Repository<Model.CM_EMP_AD>().GetAll()
                                  on emp.EMP_ID equals empad.EMP_ID
                               where emp.EMP_ID == EmployeeId && empad.ADDRESSTYPE=="Registered"
                               select empad).FirstOrDefault();

                return mapper.Map<Employee_Address>(address);
            }
        }

        public EmployeeMaster GetByEmailId(string EmailId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Takes the first employee whose EMAIL equals EmailId; any later matches are
                // ignored.
                CM_EMP cm_emp = unitOfWork.Repository<Model.CM_EMP>().GetAll().Where(m => m.EMAIL == EmailId).FirstOrDefault();

                return mapper.Map<EmployeeMaster>(cm_emp);
            }
        }

        public List<EmployeeMaster> GetAllEmployeeList(int userId)
        {
            var employees = new List<EmployeeMaster>();
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The stored procedure's result set is read straight into EmployeeMaster, with no
                // AutoMapper step, so its column names must match that type's properties. ToList
                // runs it before the unit is disposed.
                var em = uow.Repository<EmployeeMaster>().GetEntityByExecuteSql("USP_GETALLEMPBYPLANT @USERID",
                    new SqlParameter("@USERID", userId)).ToList();

                employees = em;
            }
            return employees;
        }
        public List<EmployeeMaster> GetAllEmployee()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Loads the whole CM_EMP table with no filter and maps every row.
                List<CM_EMP> entities = unitOfWork.Repository<Model.CM_EMP>().GetAll().ToList();
                return mapper.Map<List<CM_EMP>, List<EmployeeMaster>>(entities);
            }
        }

        public List<EmployeeMaster> GetAllEmployeeByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status makes the predicate compare ISACTIVE with itself, so no
                // status filter applies. Any other value, such as "Y", keeps only rows whose
                // ISACTIVE equals it.
                List<CM_EMP> entities = unitOfWork.Repository<Model.CM_EMP>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_EMP>, List<EmployeeMaster>>(entities);
            }
        }

        public bool IsEmployeeNameAllow(string employeeCode, int employeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Returns true when a different employee already has this EMPCODE; the employee's
                // own row is excluded by EMP_ID. For example, if employee 5 holds "E01", a call
                // with ("E01", 5) gives false and ("E01", 0) gives true.
                var employeeCodeByEmployeeId = unitOfWork.Repository<CM_EMP>().GetAll().Where(m => m.EMPCODE == employeeCode && m.EMP_ID != employeeId).FirstOrDefault();
                bool isAllow = false;
                if (employeeCodeByEmployeeId != null)
                {
                    isAllow = true;
                }
                return isAllow;
            }
        }

        public bool IsEmployeeMobileNumberAllow(string mobileNumber, int employeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same rule as the code check, applied to MOBILENUMBER. The mobileNumber != null
                // term makes a null number never match, so the result is false.
                var employeeMobileNumberByEmployeeId = unitOfWork.Repository<CM_EMP>().GetAll().Where(m => m.MOBILENUMBER == mobileNumber && mobileNumber != null && m.EMP_ID != employeeId).FirstOrDefault();
                bool isAllow = false;
                if (employeeMobileNumberByEmployeeId != null)
                {
                    isAllow = true;
                }
                return isAllow;
            }
        }

        public bool IsEmployeeEmailAllow(string email, int employeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same duplicate rule for EMAIL; a null email gives false.
                var employeeEmailByEmployeeId = unitOfWork.Repository<CM_EMP>().GetAll().Where(m => m.EMAIL == email && email != null && m.EMP_ID != employeeId).FirstOrDefault();
                bool isAllow = false;
                if (employeeEmailByEmployeeId != null)
                {
                    isAllow = true;
                }
                return isAllow;
            }
        }

        public bool IsEmployeeBankACNoAllow(string bankAcNo, int employeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same duplicate rule for BANKACNO; a null account number gives false.
                var employeeBankAcNoByEmployeeId = unitOfWork.Repository<CM_EMP>().GetAll().Where(m => m.BANKACNO == bankAcNo && bankAcNo != null && m.EMP_ID != employeeId).FirstOrDefault();
                bool isAllow = false;
                if (employeeBankAcNoByEmployeeId != null)
                {
                    isAllow = true;
                }
                return isAllow;
            }
        }

        public bool IsEmployeePFNoAllow(string PFNo, int employeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same duplicate rule for PFNO; a null value gives false.
                var employeePFNoByEmployeeId = unitOfWork.Repository<CM_EMP>().GetAll().Where(m => m.PFNO == PFNo && PFNo != null && m.EMP_ID != employeeId).FirstOrDefault();
                bool isAllow = false;
                if (employeePFNoByEmployeeId != null)
                {
                    isAllow = true;
                }
                return isAllow;
            }
        }

        public bool IsEmployeePANNoAllow(string PANNo, int employeeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same duplicate rule for PANNO; a null value gives false.
                var employeePANNoByEmployeeId = unitOfWork.Repository<CM_EMP>().GetAll().Where(m => m.PANNO == PANNo && PANNo != null && m.EMP_ID != employeeId).FirstOrDefault();
                bool isAllow = false;
                if (employeePANNoByEmployeeId != null)
                {
                    isAllow = true;
                }
                return isAllow;
            }
        }

        public List<EmployeeMaster> GetAllEmpDetailByDeptId(int DepertmentId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Returns employees of one department regardless of ISACTIVE.
                List<CM_EMP> entities = unitOfWork.Repository<Model.CM_EMP>().GetAll().Where(m => m.DEPARTMENT_ID == DepertmentId).ToList();
                return mapper.Map<List<CM_EMP>, List<EmployeeMaster>>(entities);
            }
        }
        public List<EmployeeMaster> GetAllEmployeeOfDealerArea(int criteriaid,string criteria,int? depId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null depId is sent as DBNull.Value because ADO.NET treats a parameter whose
                // Value is null as not supplied. Rows are shaped directly as EmployeeMaster.
                var emplist = unitOfWork.Repository<EmployeeMaster>().GetEntityByExecuteSql("USP_GETEMPLIST @CRITERIAID, @CRITERIA,@DEPARTMENTID",
                    new SqlParameter("@CRITERIAID",criteriaid),
                    new SqlParameter("@CRITERIA",criteria),
                    new SqlParameter("@DEPARTMENTID",(object)depId ?? System.DBNull.Value)).ToList();
                return emplist;
            }
        }
    }
}
