/*
 * Carries one dealer-to-product-category link with a discount percentage, as plain settable
 * properties with no behavior of their own.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DealerProductCategoryMaster
    {
        public int DEALER_PRODUCTCATEGORY_ID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public Nullable<int> PRODUCTCATEGORY_ID { get; set; }
        /// <summary>
        /// Nullable, so an unset discount stays null instead of reading as zero.
        /// </summary>
        public Nullable<decimal> DISCOUNTPERCENTAGE { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public string CategoryName { get; set; }
    }
}
