/*
 * Holds one order line keyed by PO number and serial number, with part number, quantity, MRP,
 * discount and rate as nullable decimals; no member derives the rate from MRP and discount.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAPSalesOrderMaster
    {
        public string PO_NO { get; set; }
        public Nullable<System.DateTime> PO_DATE { get; set; }
        public string CUSTOMERCODE { get; set; }
        public string PLANTCODE { get; set; }
        public string SR_NO { get; set; }
        public string SAP_PARTNUMBER { get; set; }
        public Nullable<decimal> PART_QTY { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> DISCOUNT { get; set; }
        public Nullable<decimal> RATE { get; set; }
        public string REMARKS { get; set; }
    }
}
