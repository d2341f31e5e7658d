/*
 * Holds one complaint type with its name, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ComplaintTypeMaster
    {
        /// <summary>
        /// CTYPEID reads 0 until set, and CaseTypeMaster and Complaint_HDRMaster carry nullable
        /// ints of the same name.
        /// </summary>
        public int CTYPEID { get; set; }
        public string CTYPENAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
