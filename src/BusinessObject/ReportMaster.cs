/*
 * Collects report parameters in one object: a date range, area type and ID, claim, PO and report
 * identifiers, user, customer and complaint-type IDs, status and action text, five age strings,
 * report type, and case and employee IDs. Every field is nullable, so an unset parameter stays
 * null.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ReportMaster
    {
        /// <summary>
        /// Both ends of the date range are nullable, and nothing here checks their order.
        /// </summary>
        public Nullable<System.DateTime> FROMDATE { get; set; }
        public Nullable<System.DateTime> TODATE { get; set; }
        public Nullable<int> AREATYPEID { get; set; }
        public Nullable<int> AREAID { get; set; }
        public string CLAIMNUMBER { get; set; }
        public Nullable<int> DATAFOR { get; set; }
        public Nullable<int> USER_ID { get; set; }
        public Nullable<int> CLAIMID { get; set; }
        public string PONUMBER { get; set; }
        public Nullable<int> POID { get; set; }
        public string REPORTNUMBER { get; set; }
        public Nullable<int> USERTYPEID { get; set; }
        public Nullable<int> CUSTOMERID { get; set; }
        public string FINALSTATUS { get; set; }
        public string ACTION { get; set; }
        public Nullable<int> COMPLAINTTYPEID { get; set; }
        /// <summary>
        /// Five separate age strings; nothing here parses or orders them.
        /// </summary>
        public string Age_1 { get; set; }
        public string Age_2 { get; set; }
        public string Age_3 { get; set; }
        public string Age_4 { get; set; }
        public string Age_5 { get; set; }
        public string ReportType { get; set; }
        public Nullable<int> CaseTypeId { get; set; }
        public Nullable<int> EmployeeId { get; set; }
    }
}
