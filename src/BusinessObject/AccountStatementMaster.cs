/*
 * Holds one line of a customer account statement, with document data, amounts and audit fields as
 * plain properties. No property is derived from another: DEBITAMOUNT, CREDITAMOUNT and
 * BALANCEAMOUNT are stored as assigned, so whoever fills the object keeps them consistent.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class AccountStatementMaster
    {
        /// <summary>
        /// SNO is a non-nullable int and reads 0 until set.
        /// </summary>
        public int SNO { get; set; }
        public Nullable<System.DateTime> POSTINGDATE { get; set; }
        public string DOCUMENTNO { get; set; }
        public string CUSTOMERNUMBER { get; set; }
        public Nullable<System.DateTime> DOCUMENTDATE { get; set; }
        public string DOCUMENTTYPE { get; set; }
        public string ITEMTEXT { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public string CURRENCY { get; set; }
        /// <summary>
        /// DEBITCREDIT_INDICATOR and DEBITCREDIT_INDICATOR_CRDR are two separate strings that the
        /// class does not tie together.
        /// </summary>
        public string DEBITCREDIT_INDICATOR { get; set; }
        public string DEBITCREDIT_INDICATOR_CRDR { get; set; }
        public string REFDOCUMENTNO { get; set; }
        public string INVOICENO { get; set; }
        public Nullable<decimal> DEBITAMOUNT { get; set; }
        public Nullable<decimal> CREDITAMOUNT { get; set; }
        public Nullable<decimal> BALANCEAMOUNT { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<int> NODAYS { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
    }
}
