/*
 * Links a prospect to a product category with a discount percentage and category name; every
 * field, including its own ID, is nullable.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ProspectProductCategoryMaster
    {
        public Nullable<int> PROSPECT_ID { get; set; }
        public Nullable<int> ProductCategory_Id { get; set; }
        public string CategoryName { get; set; }
        public Nullable<decimal> DiscountPercentage { get; set; }
        public Nullable<int> ProspectProdCategory_Id { get; set; }
    }
}
