/*
 * Holds one case type with its complaint type link, approval days, plant and revision, plus
 * display strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CaseTypeMaster
    {
        public int CASETYPEID { get; set; }
        public string CASETYPENAME { get; set; }
        public Nullable<int> CTYPEID { get; set; }
        public Nullable<int> APPROVALDAYS { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// CTYPENAME and CaseTypeWithApprovalDays are plain settable strings, and nothing here
        /// fills them from CTYPEID or APPROVALDAYS.
        /// </summary>
        public string CTYPENAME { get; set; }
        public string CaseTypeWithApprovalDays { get; set; }
        public Nullable<int> REVISION { get; set; }
    }
}
