/*
 * Holds one monthly amount under a POS header, linked by POS_ID, with an account and remarks.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class POSDTLMaster
    {
        public int POSDTLID { get; set; }
        public Nullable<int> POS_ID { get; set; }
        /// <summary>
        /// A nullable int, not a date.
        /// </summary>
        public Nullable<int> MONTH { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
        public string REMARKS { get; set; }
    }
}
