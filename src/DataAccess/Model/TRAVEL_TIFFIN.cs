/*
 * Stores one TIFFINEXPID row with an optional TRVLEXPID, EXPDATE, AMOUNT, REMARK and integer
 * STATUS, plus creation stamps. It has no change stamps and no references to related rows.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class TRAVEL_TIFFIN
    {
        public int TIFFINEXPID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<System.DateTime> EXPDATE { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public string REMARK { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    

    }
}
