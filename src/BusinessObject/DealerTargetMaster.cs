/*
 * Holds a dealer's monthly target for a given year, plus audit fields, as auto-properties with no
 * logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DealerTargetMaster
    {
        public int DEALERTARTGETID { get; set; }
        public Nullable<int> DEALERID { get; set; }
        public Nullable<int> YEAR { get; set; }
        /// <summary>
        /// MONTH is a string while YEAR is a nullable int, so any month matching works on text.
        /// </summary>
        public string MONTH { get; set; }
        public Nullable<decimal> MONTHLYTARGET { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// A second target amount kept apart from MONTHLYTARGET, and not derived from it.
        /// </summary>
        public Nullable<decimal> SAP_MONTHLYTARGET { get; set; }
    }
}
