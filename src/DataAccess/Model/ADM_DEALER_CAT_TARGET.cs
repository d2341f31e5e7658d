/*
 * Splits a dealer target row into a monthly figure per product category, linked back through
 * DEALERTARTGETID to its ADM_DEALER_TARGET.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class ADM_DEALER_CAT_TARGET
    {
        public ADM_DEALER_CAT_TARGET()
        {
        }
    
        public int DEALER_CATTARGETID { get; set; }
        public Nullable<int> DEALERTARTGETID { get; set; }
        public Nullable<int> PRODUCTCATEGORY_ID { get; set; }
        /// <summary>
        /// Nothing here checks that the category figures add up to the parent's MONTHLYTARGET.
        /// </summary>
        public Nullable<decimal> MONTHLYTARGET { get; set; }
    
        public virtual ADM_DEALER_TARGET ADM_DEALER_TARGET { get; set; }
    }
}
