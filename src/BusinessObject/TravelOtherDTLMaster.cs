/*
 * Records one AMOUNT against nullable OTHERID, ACCOUNTID and USERID. It has a DATE of its own
 * besides CREATEDDATE, and no change stamps.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelOtherDTLMaster
    {
        public int TRAVELOTHERDTLID { get; set; }
        public Nullable<int> OTHERID { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        public Nullable<int> USERID { get; set; }
    }
}
