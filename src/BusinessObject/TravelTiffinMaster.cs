/*
 * Carries the same eight properties, under the same names and types, as the TRAVEL_TIFFIN model
 * class, so values can move between the two property by property.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelTiffinMaster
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
