/*
 * Holds one order header: number, dates, status codes, item and quantity totals, amounts, SAP
 * reference fields and audit data, all as settable properties with no logic. Apart from PO_HDR_ID,
 * every number and date is nullable and stays null until set.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SalesOrderMaster
    {
        public int PO_HDR_ID { get; set; }
        public Nullable<int> PO_TYPE_ID { get; set; }
        public string PO_NO { get; set; }
        public Nullable<System.DateTime> PO_DATE { get; set; }
        public string BASE_PO_NO { get; set; }
        public Nullable<int> PO_STATUS { get; set; }
        public Nullable<int> PROSPECT_TYPE_ID { get; set; }
        /// <summary>
        /// TOTAL_ITEM and TOTAL_QTY are stored decimals; nothing here recounts them from detail
        /// lines, so whoever edits the lines must keep them in step.
        /// </summary>
        public Nullable<decimal> TOTAL_ITEM { get; set; }
        public Nullable<decimal> TOTAL_QTY { get; set; }
        public Nullable<decimal> BASIC_AMOUNT { get; set; }
        public Nullable<decimal> DISCOUNT_VALUE { get; set; }
        public Nullable<decimal> SCHEME_DISCOUNT { get; set; }
        public Nullable<decimal> PO_VALUE { get; set; }
        public Nullable<decimal> T_DISCOUNT { get; set; }
        /// <summary>
        /// The amount fields are independent values; no member computes FINAL_AMOUNT from
        /// BASIC_AMOUNT and the discounts.
        /// </summary>
        public Nullable<decimal> FINAL_AMOUNT { get; set; }
        public string REMARKS { get; set; }
        public Nullable<int> SAP_STATUS { get; set; }
        public string SAP_ORDER_NO { get; set; }
        public Nullable<System.DateTime> SAP_ORDER_DATE { get; set; }
        public string SAP_DOC_NOTE { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
        public Nullable<int> DEALER_ADDRESS_ID { get; set; }
        public Nullable<int> FROM_ID { get; set; }
        public Nullable<int> TO_ID { get; set; }
        public Nullable<int> CREATED_ID { get; set; }
        public string MAIL_ATTACHMENT { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public Nullable<int> DSRPLANID { get; set; }
    }
}
