/*
 * Links a dealer to a product category with a discount percentage and a creation stamp; both keys
 * are nullable, so a row can exist without either link.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class ADM_DEALER_PRODUCTCATEGORY
    {
        public ADM_DEALER_PRODUCTCATEGORY()
        {
        }
    
        public int DEALER_PRODUCTCATEGORY_ID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public Nullable<int> PRODUCTCATEGORY_ID { get; set; }
        /// <summary>
        /// The percentage is stored as given; no range such as 0 to 100 is enforced here.
        /// </summary>
        public Nullable<decimal> DISCOUNTPERCENTAGE { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
    
        public virtual ADM_DEALER ADM_DEALER { get; set; }
        public virtual CM_PRODUCT_CATEGORY CM_PRODUCT_CATEGORY { get; set; }
    }
}
