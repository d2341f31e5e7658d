/*
 * Models a segment with code, name and description, linked to dealers, product categories and
 * prospect headers; the constructor sets all three collections to empty HashSets.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_SEGMENT
    {
        public CM_SEGMENT()
        {
            this.ADM_DEALER = new HashSet<ADM_DEALER>();
            this.CM_PRODUCT_CATEGORY = new HashSet<CM_PRODUCT_CATEGORY>();
            this.PROSPECT_HDR = new HashSet<PROSPECT_HDR>();
        }
    
        public int SEGMENT_ID { get; set; }
        public string SEGMENTCODE { get; set; }
        public string SEGMENTNAME { get; set; }
        public string SEGMENTDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable; an unset value is default(DateTime), 0001-01-01.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// Optional id held only as a plain value; this class has no navigation property for it, so
        /// resolving it takes a separate lookup by this id.
        /// </summary>
        public Nullable<int> MAINSEGMENTID { get; set; }
    
        public virtual ICollection<ADM_DEALER> ADM_DEALER { get; set; }
        public virtual ICollection<CM_PRODUCT_CATEGORY> CM_PRODUCT_CATEGORY { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR { get; set; }
    }
}
