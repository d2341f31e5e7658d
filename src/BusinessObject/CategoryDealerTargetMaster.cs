/*
 * Holds a monthly target and CulmulativeDiscount for one product category under one dealer target.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CategoryDealerTargetMaster
    {
        public int DEALER_CATTARGETID { get; set; }
        /// <summary>
        /// Both links are nullable ints.
        /// </summary>
        public Nullable<int> DEALERTARTGETID { get; set; }
        public Nullable<int> PRODUCTCATEGORY_ID { get; set; }
        public Nullable<decimal> MONTHLYTARGET { get; set; }
        public Nullable<decimal> CulmulativeDiscount { get; set; }
    }
}
