/*
 * Holds one subcategory tied to a product category by a required PRODUCTCATEGORY_ID, with code,
 * name, description, active flag and audit fields; CREATEDDATE is non-nullable while MODIFIEDDATE
 * may be null.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SubCategoryMaster
    {
        public int SUBCATEGORY_ID { get; set; }
        public int PRODUCTCATEGORY_ID { get; set; }
        public string SUBCATEGORYCODE { get; set; }
        public string SUBCATEGORYNAME { get; set; }
        public string SUBCATEGORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
