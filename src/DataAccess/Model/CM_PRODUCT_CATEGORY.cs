/*
 * Holds a product category under a segment, with code, name, description, audit fields and an
 * optional DMSPRODUCTCATEGORY_ID. It links to dealers, dealer-category rows, sub-categories and
 * two sets of prospect-category rows. The constructor starts all five collections empty, so none
 * is null on a new object.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_PRODUCT_CATEGORY
    {
        public CM_PRODUCT_CATEGORY()
        {
            this.ADM_DEALER = new HashSet<ADM_DEALER>();
            this.ADM_DEALER_PRODUCTCATEGORY = new HashSet<ADM_DEALER_PRODUCTCATEGORY>();
            this.CM_SUB_CATEGORY = new HashSet<CM_SUB_CATEGORY>();
            this.PROSPECT_PRODUCTCATEGORY = new HashSet<PROSPECT_PRODUCTCATEGORY>();
            // Same element type as PROSPECT_PRODUCTCATEGORY but a separate HashSet, so the two
            // collections are filled independently; code should read the one whose relationship it
            // needs.
            PROSPECT_PRODUCTCATEGORY1 = new HashSet<PROSPECT_PRODUCTCATEGORY>();
        }
    
        public int PRODUCTCATEGORY_ID { get; set; }
        /// <summary>
        /// Non-nullable: every category carries a segment id, 0 if never set.
        /// </summary>
        public int SEGMENT_ID { get; set; }
        public string CATEGORYCODE { get; set; }
        public string CATEGORYNAME { get; set; }
        public string CATEGORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> DMSPRODUCTCATEGORY_ID { get; set; }
    
        public virtual ICollection<ADM_DEALER> ADM_DEALER { get; set; }
        public virtual ICollection<ADM_DEALER_PRODUCTCATEGORY> ADM_DEALER_PRODUCTCATEGORY { get; set; }
        public virtual CM_SEGMENT CM_SEGMENT { get; set; }
        public virtual ICollection<CM_SUB_CATEGORY> CM_SUB_CATEGORY { get; set; }
        public virtual ICollection<PROSPECT_PRODUCTCATEGORY> PROSPECT_PRODUCTCATEGORY { get; set; }
        public virtual ICollection<PROSPECT_PRODUCTCATEGORY> PROSPECT_PRODUCTCATEGORY1 { get; set; }
    }
}
