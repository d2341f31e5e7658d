/*
 * Holds a product category under a segment, with code, name, description, active flag, audit
 * fields and a second, nullable category ID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ProductCategoryMaster
    {
        public int PRODUCTCATEGORY_ID { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 until set; CREATEDDATE below likewise reads
        /// DateTime.MinValue.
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
    }
}
