/*
 * Describes a prospect type by code, name and description, and reaches the claims, PO cart
 * entries, PO headers, prospect headers, DSR detail lines and complaints that use it. The
 * constructor gives each of the six collections an empty HashSet, so callers can add or count at
 * once on a new instance; the setters may later replace them.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_PROSPECT_TYPE
    {
        public CM_PROSPECT_TYPE()
        {
            this.CLAIM_HDR = new HashSet<CLAIM_HDR>();
            this.PO_CART = new HashSet<PO_CART>();
            this.PO_HDR = new HashSet<PO_HDR>();
            this.PROSPECT_HDR = new HashSet<PROSPECT_HDR>();
            this.DSR_DTL = new HashSet<DSR_DTL>();
            this.COMPLAINT_HDR = new HashSet<COMPLAINT_HDR>();
        }
    
        public int PROSPECTTYPE_ID { get; set; }
        public string PROSPECTTYPECODE { get; set; }
        public string PROSPECTTYPENAME { get; set; }
        public string PROSPECTTYPEDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Nullable here, while CM_PLANT and CM_SEGMENT use a non-nullable CREATEDDATE; check
        /// HasValue before reading Value.
        /// </summary>
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CLAIM_HDR> CLAIM_HDR { get; set; }
        public virtual ICollection<PO_CART> PO_CART { get; set; }
        public virtual ICollection<PO_HDR> PO_HDR { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR { get; set; }
        public virtual ICollection<DSR_DTL> DSR_DTL { get; set; }
        public virtual ICollection<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
    }
}
