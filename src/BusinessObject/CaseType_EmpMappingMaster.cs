/*
 * Maps a case type to a department, an employee and a follow-up id, with working days, display
 * order, an approval flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CaseType_EmpMappingMaster
    {
        public int CASEEMPID { get; set; }
        /// <summary>
        /// CASETYPEID is non-nullable, so every mapping names a case type, while the other ids may
        /// be null.
        /// </summary>
        public int CASETYPEID { get; set; }
        public Nullable<int> DEPARTMENTID { get; set; }
        public Nullable<int> EMPID { get; set; }
        public Nullable<int> FOLLOWUPID { get; set; }
        public Nullable<int> WORKINGDAYS { get; set; }
        public Nullable<int> DISPLAYORDER { get; set; }
        public string APPROVAL_REQUIRED { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> REVISION { get; set; }
    }
}
