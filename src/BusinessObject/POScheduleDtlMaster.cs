/*
 * Holds one schedule entry for a part on a PO detail line, with its date, quantity, order within
 * the line, pricing and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class POScheduleDtlMaster
    {
        public int PO_SCHEDULE_ID { get; set; }
        /// <summary>
        /// PO_DTL_ID and PO_HDR_ID are both nullable, so an entry can point at a line, a header,
        /// both or neither.
        /// </summary>
        public Nullable<int> PO_DTL_ID { get; set; }
        public int PART_ID { get; set; }
        public Nullable<System.DateTime> SCHEDULEDATE { get; set; }
        /// <summary>
        /// ITEMQTY and DISPLAYORDER are non-nullable and read 0 until set.
        /// </summary>
        public int ITEMQTY { get; set; }
        public int DISPLAYORDER { get; set; }
        public System.DateTime CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
        /// <summary>
        /// MRP, DISCOUNT, RATE and DLRDISCOUNTPER are stored separately; no price is worked out
        /// from the others here.
        /// </summary>
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> DISCOUNT { get; set; }
        public Nullable<int> PO_HDR_ID { get; set; }
        public Nullable<decimal> RATE { get; set; }
        public Nullable<decimal> DLRDISCOUNTPER { get; set; }
    }
}
