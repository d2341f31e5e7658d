/*
 * Holds one attendance entry for a user: check-in and check-out times, each with its own
 * longitude, latitude and address strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class AttendanceMaster
    {
        public int EMPATTID { get; set; }
        public Nullable<int> USERID { get; set; }
        /// <summary>
        /// Both times are nullable, so a row can hold a check-in with no check-out.
        /// </summary>
        public Nullable<System.DateTime> CHECKINTIME { get; set; }
        public Nullable<System.DateTime> CHECKOUTTIME { get; set; }
        /// <summary>
        /// Coordinates are strings, and the class does no parsing or range check on them.
        /// </summary>
        public string CHECKINLONGITUDE { get; set; }
        public string CHECKOUTLONGITUDE { get; set; }
        public string CHECKINLATITUDE { get; set; }
        public string CHECKOUTLATITUDE { get; set; }
        public string CHECKINADDRESS { get; set; }
        public string CHECKOUTADDRESS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
