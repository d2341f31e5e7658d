/*
 * Describes a case type with a name; optional CTYPEID, APPROVALDAYS and PLANTID; a flag and
 * stamps; and CASETYPE_EMP_MAPPING, CASETYPE_ZONE_MAPPING and COMPLAINT_HDR collections, each
 * started empty by the constructor.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_CASETYPE
    {
        public CM_CASETYPE()
        {
            this.CASETYPE_EMP_MAPPING = new HashSet<CASETYPE_EMP_MAPPING>();
            this.CASETYPE_ZONE_MAPPING = new HashSet<CASETYPE_ZONE_MAPPING>();
            this.COMPLAINT_HDR = new HashSet<COMPLAINT_HDR>();
        }
    
        public int CASETYPEID { get; set; }
        public string CASETYPENAME { get; set; }
        public Nullable<int> CTYPEID { get; set; }
        /// <summary>
        /// APPROVALDAYS is a nullable int, so null means no day count is stored, which differs from
        /// 0.
        /// </summary>
        public Nullable<int> APPROVALDAYS { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CASETYPE_EMP_MAPPING> CASETYPE_EMP_MAPPING { get; set; }
        public virtual ICollection<CASETYPE_ZONE_MAPPING> CASETYPE_ZONE_MAPPING { get; set; }
        public virtual ICollection<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
    }
}
