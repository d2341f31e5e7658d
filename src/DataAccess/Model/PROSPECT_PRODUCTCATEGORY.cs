/*
 * Links a PROSPECT_ID to a PRODUCTCATEGORY_ID with a DISCOUNTPERCENTAGE, all nullable.
 */
using System;

namespace DataAccess.Model
{
    public partial class PROSPECT_PRODUCTCATEGORY
    {
        public int PROSPECTPRODCATEGORY_ID { get; set; }
        public Nullable<int> PROSPECT_ID { get; set; }
        public Nullable<int> PRODUCTCATEGORY_ID { get; set; }
        public Nullable<decimal> DISCOUNTPERCENTAGE { get; set; }
    
        /// <summary>
        /// There are two CM_PRODUCT_CATEGORY navigation properties but only one category id, and
        /// this class does not say which one it fills.
        /// </summary>
        public virtual CM_PRODUCT_CATEGORY CM_PRODUCT_CATEGORY { get; set; }
        public virtual CM_PRODUCT_CATEGORY CM_PRODUCT_CATEGORY1 { get; set; }
        public virtual PROSPECT_HDR PROSPECT_HDR { get; set; }
    }
}
