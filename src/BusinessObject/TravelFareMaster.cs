/*
 * Holds one fare entry of a travel expense: from and to station ids, departure and arrival dates,
 * mode, ticket, fare, status and attachment.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelFareMaster
    {
        public int FAREEXPID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<int> FROMSTATION { get; set; }
        public Nullable<int> TOSTATION { get; set; }
        public Nullable<System.DateTime> DEPDATE { get; set; }
        /// <summary>
        /// Times are strings kept apart from the nullable date fields, so combining or comparing
        /// departure and arrival needs parsing.
        /// </summary>
        public string DEPTIME { get; set; }
        public Nullable<System.DateTime> ARRDATE { get; set; }
        public string ARVTIME { get; set; }
        public Nullable<int> TRAVELMODE { get; set; }
        public string TICKETNO { get; set; }
        public Nullable<decimal> FARE { get; set; }
        public string REMARK { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string ATTACHMENT { get; set; }
    }
}
