/*
 * Holds one travel leg of an expense, linked by TRVLEXPID and an optional DSRDTLID, with date,
 * time, places, mode, fare, ticket, distance, status and attachment.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelExpDetailMaster
    {
        public int TRVLEXPDETAILID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<int> DSRDTLID { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        /// <summary>
        /// Date and time are kept apart; TIME is a nullable TimeSpan, so a full moment can be
        /// formed as DATE plus TIME only when both have values.
        /// </summary>
        public Nullable<System.TimeSpan> TIME { get; set; }
        public string SOURCE { get; set; }
        public string DESTINATION { get; set; }
        public Nullable<int> TRAVELMODEID { get; set; }
        public Nullable<decimal> FARE { get; set; }
        public string REMARK { get; set; }
        public string TICKETNO { get; set; }
        public Nullable<decimal> DISTANCE { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string ATTACHMENT { get; set; }
    }
}
