/*
 * Approval level row, keyed by AH_ID. FNC_ID is a plain integer with no navigation property, so
 * the model holds no relationship to MST_APPROVAL_FNC and queries must join on it explicitly.
 */
namespace DataAccess.Model
{
    using System;
    
    public class MST_APPROVAL_HDR
    {
        public int AH_ID { get; set; }
        public int FNC_ID { get; set; }
        public string FIELD_ROLE { get; set; }
        public int APPROVALLEVEL { get; set; }
        public string IS_FINALAPPROVAL { get; set; }
        public Nullable<int> APPROVALWITHINDAYS { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<short> STATUS_NUMBER { get; set; }
    }
}
