/*
 * Holds a financial year entry whose year is stored as text, with an active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class FinancialYearMaster
    {
        /// <summary>
        /// Numeric key that reads 0 until assigned.
        /// </summary>
        public int FINACIALID { get; set; }
        public string FINACIALYEAR { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
