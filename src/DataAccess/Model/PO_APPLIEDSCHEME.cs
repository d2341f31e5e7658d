/*
 * Ties a POID, SCHEMEID and PARTID to two discount values, DSCOUNTPERAMT and DISCOUNTAMT, and has
 * no navigation properties.
 */
using System;

namespace DataAccess.Model
{
    public partial class PO_APPLIEDSCHEME
    {
        public int APPLIEDID { get; set; }
        public Nullable<int> POID { get; set; }
        public Nullable<int> SCHEMEID { get; set; }
        public Nullable<decimal> DSCOUNTPERAMT { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// This is non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public Nullable<int> PARTID { get; set; }
        public Nullable<decimal> DISCOUNTAMT { get; set; }
    }
}
