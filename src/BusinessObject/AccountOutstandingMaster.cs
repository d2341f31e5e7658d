/*
 * Holds one outstanding-item row for a customer: document references, dates and amounts as plain
 * properties, with no arithmetic between them.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class AccountOutstandingMaster
    {
        /// <summary>
        /// Unlike most keys in these classes, ID is nullable, so an object can exist with no ID at
        /// all.
        /// </summary>
        public Nullable<int> ID { get; set; }
        public string CUSTOMERNUMBER { get; set; }
        public string ACCOUNTDOCNO { get; set; }
        public Nullable<System.DateTime> POSTINGDATE { get; set; }
        public Nullable<System.DateTime> DOCUMENTDATE { get; set; }
        public string BILLNO { get; set; }
        public string DOCUMENTTYPE { get; set; }
        public string ITEMTEXT { get; set; }
        public string CURRENCY { get; set; }
        public string INDICATOR { get; set; }
        public string REFERENCEDOCUMENTNO { get; set; }
        public Nullable<System.DateTime> BILLDATE { get; set; }
        /// <summary>
        /// AMOUNT and BILLAMOUNT are independent, and setting one never changes the other.
        /// </summary>
        public Nullable<decimal> AMOUNT { get; set; }
        public Nullable<int> NODAYS { get; set; }
        public Nullable<decimal> BILLAMOUNT { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
    }
}
