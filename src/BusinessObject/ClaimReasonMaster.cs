/*
 * Holds one claim reason with its code, name, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ClaimReasonMaster
    {
        /// <summary>
        /// CLAIMREASONID reads 0 until set, and ClaimReasonSubcategoryMaster and ClaimDtlMaster
        /// carry ints of the same name.
        /// </summary>
        public int CLAIMREASONID { get; set; }
        public string CLAIMCODE { get; set; }
        public string CLAIMREASONNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
