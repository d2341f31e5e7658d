/*
 * Describes a complaint type by CTYPEID, CTYPENAME, a flag and stamps. The constructor starts its
 * COMPLAINT_HDR collection empty, so a new instance holds no null collection unless one is
 * assigned.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_COMPLAINTTYPE
    {
        public CM_COMPLAINTTYPE()
        {
            this.COMPLAINT_HDR = new HashSet<COMPLAINT_HDR>();
        }
    
        public int CTYPEID { get; set; }
        public string CTYPENAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
    }
}
