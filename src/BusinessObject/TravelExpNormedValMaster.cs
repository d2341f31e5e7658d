/*
 * Records, for one expense and one component, a nullable norm value beside the nullable actual
 * value; nothing here compares the two or caps the actual at the norm.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelExpNormedValMaster
    {
        public int TRVLEXPNORMID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<int> TRAVELCOMPID { get; set; }
        public Nullable<decimal> NORMVALUE { get; set; }
        public Nullable<decimal> ACTUALVALUE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
