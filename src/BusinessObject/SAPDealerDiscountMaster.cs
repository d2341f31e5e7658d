/*
 * Carries a price group, its description, a discount and a segment; both numeric values are
 * nullable, so readers must handle null.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAPDealerDiscountMaster
    {
        public Nullable<decimal> PriceGroup { get; set; }
        public string Description { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public string Segment { get; set; }
    }
}
