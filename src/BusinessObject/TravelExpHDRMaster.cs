/*
 * Holds one travel expense header with its id, code, date range, status, total, approval level and
 * plant, plus normed values and several detail sets passed as XML strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelExpHDRMaster
    {
        /// <summary>
        /// Unlike the ids in the other travel types, trvlExpId is nullable, so an unset header id
        /// is null rather than zero.
        /// </summary>
        public Nullable<int> trvlExpId { get; set; }
        public string TRAVELEXPCODE { get; set; }
        public Nullable<System.DateTime> fromDate { get; set; }
        public Nullable<System.DateTime> toDate { get; set; }
        public Nullable<int> createdId { get; set; }
        public string status { get; set; }
        public string createdBy { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<decimal> total_Amount { get; set; }
        public Nullable<int> USER_ID { get; set; }
        public Nullable<int> APPROVALLEVEL { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string UserCode { get; set; }
        public string REMARKS { get; set; }
        public List<NormedValue> NormedValist { get; set; }
        /// <summary>
        /// Each Xml property is plain text; this class neither builds nor parses it, so the
        /// receiver must cope with whatever content is stored.
        /// </summary>
        public string XmltravelDetails { get; set; }
        public string XmltiffinDetails { get; set; }
        public string XmllodgingDetails { get; set; }
        public string XmlotherDetails { get; set; }
        public string XmlFareDetails { get; set; }
        public string mode { get; set; }
    }
}
