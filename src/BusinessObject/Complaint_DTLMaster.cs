/*
 * Holds one complaint line for a part, with ratings, remarks, invoice quantity and rate, claimed
 * quantity and value, image fields and receipt date. CLAIM_VALUE is stored as assigned and is not
 * computed from CLAIM_QTY and INV_RATE.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Complaint_DTLMaster
    {
        public int CDTLID { get; set; }
        public int COMPLAINTID { get; set; }
        public int PARTID { get; set; }
        /// <summary>
        /// RATING is a non-nullable int, while QUALITYRATING is nullable.
        /// </summary>
        public int RATING { get; set; }
        public string REMARKS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<decimal> INV_QTY { get; set; }
        public Nullable<decimal> INV_RATE { get; set; }
        public Nullable<decimal> CLAIM_QTY { get; set; }
        public Nullable<decimal> CLAIM_VALUE { get; set; }
        public Nullable<int> QUALITYRATING { get; set; }
        /// <summary>
        /// INVOICE_ID and INVOICEID are two independent properties, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public Nullable<int> INVOICE_ID { get; set; }
        public string IMAGENAME { get; set; }
        public string IMAGEPATH { get; set; }
        public string IMAGETYPE { get; set; }
        public Nullable<int> INVOICEID { get; set; }
        public Nullable<System.DateTime> RECEIPT_DATE { get; set; }
    }
}
