/*
 * Describes one scheme: its code, name, numeric status, what it applies on, the dates it runs
 * between, its approval state, an optional plant and audit fields. It also carries five child
 * collections: dealers, party groups, items, item groups and quantity slabs. Each of those element
 * types has its own SCHEME_HDR property pointing back to a single header, so one header can own
 * many rows of each kind.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class SCHEME_HDR
    {
        public SCHEME_HDR()
        {
            // All five collections start empty, so a new header can take child rows before any are
            // loaded.
            this.SCHEME_DEALER_DTL = new HashSet<SCHEME_DEALER_DTL>();
            this.SCHEME_PARTYGROUP_MAPPING = new HashSet<SCHEME_PARTYGROUP_MAPPING>();
            this.SCHEME_ITEM_DTL = new HashSet<SCHEME_ITEM_DTL>();
            this.SCHEME_ITEMGROUP_MAPPING = new HashSet<SCHEME_ITEMGROUP_MAPPING>();
            this.SCHEME_SLAB_DTL = new HashSet<SCHEME_SLAB_DTL>();
        }
    
        public int SCHEME_ID { get; set; }
        public string SCHEMECODE { get; set; }
        public string SCHEMENAME { get; set; }
        public int SCHEMESTATUS { get; set; }
        /// <summary>
        /// APPLY_ON_ID is a plain int, so every header needs a value here, while PLANTID below is
        /// nullable and may be left unset.
        /// </summary>
        public int APPLY_ON_ID { get; set; }
        public System.DateTime FROM_DATE { get; set; }
        /// <summary>
        /// FROM_DATE is required but TO_DATE is nullable, so a scheme may have no end date
        /// recorded.
        /// </summary>
        public Nullable<System.DateTime> TO_DATE { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public string APPROVE_STATUS { get; set; }
        public string APPROVE_REMARKS { get; set; }
        public Nullable<int> PLANTID { get; set; }
    
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual SCHEME_APPLICABLE_ON SCHEME_APPLICABLE_ON { get; set; }
        public virtual ICollection<SCHEME_DEALER_DTL> SCHEME_DEALER_DTL { get; set; }
        public virtual ICollection<SCHEME_PARTYGROUP_MAPPING> SCHEME_PARTYGROUP_MAPPING { get; set; }
        public virtual ICollection<SCHEME_ITEM_DTL> SCHEME_ITEM_DTL { get; set; }
        public virtual ICollection<SCHEME_ITEMGROUP_MAPPING> SCHEME_ITEMGROUP_MAPPING { get; set; }
        public virtual ICollection<SCHEME_SLAB_DTL> SCHEME_SLAB_DTL { get; set; }
    }
}
