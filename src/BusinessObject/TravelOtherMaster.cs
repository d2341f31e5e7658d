/*
 * Holds one expense entry under OTHER_ID: an optional TRVLEXPID link, DATE, OTHEREXP_AMOUNT,
 * REMARK, integer STATUS, an ATTACHMENT string and ACCOUNTID. Every property except the key is
 * nullable or a reference type.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelOtherMaster
    {
        public int OTHER_ID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        public Nullable<decimal> OTHEREXP_AMOUNT { get; set; }
        public string REMARK { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string ATTACHMENT { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
    }
}
