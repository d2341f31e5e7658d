/*
 * Entity Framework entity for a named product category. It has a string ISACTIVE flag and an
 * optional DMSSEGMENT_ID that is a plain int, not a navigation reference.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class DMS_PRODUCT_CATEGORY
    {
        public int DMSPRODUCTCATEGORY_ID { get; set; }
        public string CATEGORYNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public Nullable<int> DMSSEGMENT_ID { get; set; }
    }
}
