/*
 * Holds one line of a POS bill, tied to its header through POSBILLHDR_ID: an account, a month
 * range, an amount, receipt date and receiver, status and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class POS_Bill_DtlMaster
    {
        public int POSBILLDTL { get; set; }
        public Nullable<int> POSBILLHDR_ID { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
        /// <summary>
        /// FROMMONTH and TOMONTH are separate nullable ints; nothing here checks that the start
        /// comes before the end.
        /// </summary>
        public Nullable<int> FROMMONTH { get; set; }
        public Nullable<int> TOMONTH { get; set; }
        public Nullable<decimal> EXPAMOUNT { get; set; }
        public Nullable<System.DateTime> RECEIPTDATE { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when no receiver is set.
        /// </summary>
        public int RECIVEDBYID { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string REMARKS { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
    }
}
