/*
 * Holds one travel expense component with code, name and description, active and ISCITYCLASSCOMP
 * flags as strings, audit fields, and a nullable TravelAmount that no other field here constrains.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelComponentMaster
    {
        public int TRAVELCOMPID { get; set; }
        public string COMPONENTCODE { get; set; }
        public string COPONENTNAME { get; set; }
        public string COPONENTDESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        public string ISCITYCLASSCOMP { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<decimal> TravelAmount { get; set; }
    }
}
