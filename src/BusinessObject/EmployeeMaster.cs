/*
 * Holds one employee's identity, contact details and identifier numbers, links to department,
 * designation and plant by ID, and audit fields, as settable properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class EmployeeMaster
    {
        /// <summary>
        /// Non-nullable, so a new instance reads 0 until a value is set.
        /// </summary>
        public int EMP_ID { get; set; }
        public string EMPCODE { get; set; }
        public string EMPNAME { get; set; }
        public Nullable<int> DEPARTMENT_ID { get; set; }
        public Nullable<int> DESIGNATION_ID { get; set; }
        public Nullable<int> PLANT_ID { get; set; }
        public string EMAIL { get; set; }
        public string MOBILENUMBER { get; set; }
        public string BANKACNO { get; set; }
        public string PFNO { get; set; }
        public string PANNO { get; set; }
        /// <summary>
        /// Active state is held as a string, not a bool.
        /// </summary>
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// DepartmentName and DesignationName are text fields beside the numeric IDs above; nothing
        /// in this class keeps them in step.
        /// </summary>
        public string DepartmentName { get; set; }
        public string DesignationName { get; set; }
    }
}
