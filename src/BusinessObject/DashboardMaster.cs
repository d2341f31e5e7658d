/*
 * Groups dashboard filter inputs: user, area type, area ids held as one string, a date range and a
 * segment.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DashboardMaster
    {
        public Nullable<int> USER_ID { get; set; }
        public Nullable<int> UserAreaTypeId { get; set; }
        public string UserAreaIds { get; set; }
        /// <summary>
        /// FROMDATE and TODATE are nullable and are not checked for order.
        /// </summary>
        public Nullable<System.DateTime> FROMDATE { get; set; }
        public Nullable<System.DateTime> TODATE { get; set; }
        public Nullable<int> SEGMENT_ID { get; set; }
    }
}
