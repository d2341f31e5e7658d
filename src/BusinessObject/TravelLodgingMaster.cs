/*
 * Holds one lodging stay of a travel expense: city, from and to dates with string in and out
 * times, nights spent, amount, DAAMOUNT, status, locality, bill number and attachment.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelLodgingMaster
    {
        public int TRAVEL_LODGINGID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<int> CITYID { get; set; }
        public Nullable<System.DateTime> FROMDATE { get; set; }
        public string INTIME { get; set; }
        public Nullable<System.DateTime> TODATE { get; set; }
        public string OUTTIME { get; set; }
        /// <summary>
        /// NIGHTSPENT is stored, not derived from FROMDATE and TODATE, so editing the dates leaves
        /// it unchanged.
        /// </summary>
        public Nullable<int> NIGHTSPENT { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public string REMARK { get; set; }
        public Nullable<decimal> DAAMOUNT { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string ATTACHMENT { get; set; }
        public string LOCALITY { get; set; }
        public string BILLNO { get; set; }
    }
}
