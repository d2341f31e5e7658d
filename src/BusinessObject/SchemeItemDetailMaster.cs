/*
 * Holds one item rule of a scheme, linked by SCHEME_ID and ITEM_ID, with an optional minimum
 * quantity, FOC item and quantity, pack size, MOQ, MRP and price support.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemeItemDetailMaster
    {
        public int SCHEME_ITEM_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int ITEM_ID { get; set; }
        /// <summary>
        /// Quantities here are nullable ints while STDPACK is a decimal, so mixing them needs a
        /// conversion.
        /// </summary>
        public Nullable<int> MIN_QTY { get; set; }
        public Nullable<int> FOC_ITEM_ID { get; set; }
        public Nullable<int> FOC_ITEM_QTY { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public Nullable<decimal> STDPACK { get; set; }
        public Nullable<int> MOQ { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> PRICESUPPORT { get; set; }
    }
}
