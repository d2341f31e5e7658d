/*
 * Describes a plant within an organization and exposes the header records tied to it: claims,
 * collections, DSRs, POS bills, POS entries, schemes, travel expenses and complaints. The
 * constructor starts all eight collections as empty HashSets, so code can add to them on a fresh
 * instance without null checks. The setters are public, so any of them can later be replaced,
 * including with null.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_PLANT
    {
        public CM_PLANT()
        {
            this.CLAIM_HDR = new HashSet<CLAIM_HDR>();
            this.COLLECTION_HDR = new HashSet<COLLECTION_HDR>();
            this.DSR_HDR = new HashSet<DSR_HDR>();
            this.POS_BILL_HDR = new HashSet<POS_BILL_HDR>();
            this.POS_HDR = new HashSet<POS_HDR>();
            this.SCHEME_HDR = new HashSet<SCHEME_HDR>();
            this.TRAVEL_EXP_HDR = new HashSet<TRAVEL_EXP_HDR>();
            this.COMPLAINT_HDR = new HashSet<COMPLAINT_HDR>();
        }
    
        public int PLANT_ID { get; set; }
        /// <summary>
        /// Non-nullable, so a plant that never had ORG_ID set holds 0, not null.
        /// </summary>
        public int ORG_ID { get; set; }
        public string PLANTCODE { get; set; }
        public string PLANTDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable, unlike MODIFIEDDATE: if never assigned it stays default(DateTime), which
        /// is 0001-01-01.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CLAIM_HDR> CLAIM_HDR { get; set; }
        public virtual CM_ORGANIZATION CM_ORGANIZATION { get; set; }
        public virtual ICollection<COLLECTION_HDR> COLLECTION_HDR { get; set; }
        public virtual ICollection<DSR_HDR> DSR_HDR { get; set; }
        public virtual ICollection<POS_BILL_HDR> POS_BILL_HDR { get; set; }
        public virtual ICollection<POS_HDR> POS_HDR { get; set; }
        public virtual ICollection<SCHEME_HDR> SCHEME_HDR { get; set; }
        public virtual ICollection<TRAVEL_EXP_HDR> TRAVEL_EXP_HDR { get; set; }
        public virtual ICollection<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
    }
}
