/*
 * Pairs a scheme with one part, carrying quantity, MRP and discount figures as plain properties.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ApplySchemeMaster
    {
        public int SCHEME_ID { get; set; }
        public string SCHEMENAME { get; set; }
        public int PART_ID { get; set; }
        public Nullable<decimal> PART_QTY { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> DISCOUNTPER { get; set; }
        /// <summary>
        /// DISCOUNTAMT is not computed from DISCOUNTPER and MRP here, and both are stored as
        /// assigned.
        /// </summary>
        public Nullable<decimal> DISCOUNTAMT { get; set; }
    }
}
