/*
 * Holds a POS header for an employee and financial year, with an active flag, plant link and audit
 * fields. Detail rows point back to it through POS_ID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class POSHDRMaster
    {
        public int POSID { get; set; }
        public Nullable<int> EMPID { get; set; }
        /// <summary>
        /// Named for the year but typed as a nullable int.
        /// </summary>
        public Nullable<int> FINACIALYEAR { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> PLANTID { get; set; }
    }
}
