/*
 * Holds one order line in which every field is nullable, including part id and quantity, so
 * callers must check HasValue before using them.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SalesOrderDetailMaster
    {
        public Nullable<int> PART_ID { get; set; }
        public Nullable<decimal> PART_QTY { get; set; }
        public string REMARKS { get; set; }
        public Nullable<int> PO_DTL_ID { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> DISCOUNT { get; set; }
        public Nullable<decimal> RATE { get; set; }
    }
}
