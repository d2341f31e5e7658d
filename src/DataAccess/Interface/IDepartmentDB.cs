/*
 * Declares department data access: a full list, add, update, lookup by id, a list by status, and a
 * name check paired with a department id.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IDepartmentDB
    {
        List<DepartmentMaster> GetAllDepartment();
        void UpdateDepartment(DepartmentMaster departmentmaster);
        DepartmentMaster GetByDepartmentId(int DepartmentId);
        void AddDepartment(DepartmentMaster department);
        bool IsDepartmentNameAllow(string departmentName, int departmentId);
        List<DepartmentMaster> GetAllDepartmentByStatus(string status);
    }
}
