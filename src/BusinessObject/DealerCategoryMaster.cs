/*
 * Holds one dealer category with its code, name, description, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DealerCategoryMaster
    {
        public int DEALERCATEGORY_ID { get; set; }
        public string DEALERCATEGORYCODE { get; set; }
        public string DEALERCATEGORYNAME { get; set; }
        public string DEALERCATEGORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// CREATEDDATE is a non-nullable DateTime here, so an unset value is DateTime.MinValue
        /// rather than null.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
