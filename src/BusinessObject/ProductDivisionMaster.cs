/*
 * Holds a product division with code, name, description, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ProductDivisionMaster
    {
        public int PRODUCTDIVISION_ID { get; set; }
        public string PRODUCTDIVISIONCODE { get; set; }
        public string PRODUCTDIVISIONNAME { get; set; }
        public string PRODUCTDIVISIONDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable creation date that reads DateTime.MinValue until set; the modify date below
        /// is nullable.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFEDDATE { get; set; }
    }
}
