/*
 * Holds a part family with code and name, an optional subcategory link, a string active flag and
 * audit fields. Parts point to it through PARTFAMILY_ID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PartFamilyMaster
    {
        public int PARTFAMILY_ID { get; set; }
        public string PARTFAMILYCODE { get; set; }
        public string PARTFAMILYNAME { get; set; }
        /// <summary>
        /// Nullable, so a family may have no subcategory.
        /// </summary>
        public Nullable<int> SUBCATEGORY_ID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
