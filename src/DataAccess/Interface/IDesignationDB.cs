/*
 * Declares designation data access: a full list, add, update, lookup by id, a name check paired
 * with an id, and two list reads by status.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IDesignationDB
    {
        List<DesignationMaster> GetAllDesignation();
        void AddDesignation(DesignationMaster designation);
        void UpdateDesignation(DesignationMaster designation);
        DesignationMaster GetByDesignationId(int DesignationId);
        bool IsDesignationNameAllow(string designationname, int designationId);
        List<DesignationMaster> GetAllDesignationByStatus(string status);
        /// <summary>
        /// Has the same signature as GetAllDesignationByStatus.
        /// </summary>
        List<DesignationMaster> GetDesignationListByStatus(string status);

    }
}
