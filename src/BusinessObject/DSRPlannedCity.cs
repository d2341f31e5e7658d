/*
 * Links one plan to one city, with audit fields and a CityName string.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DSRPlannedCity
    {
        public int PLANEDCITIES_ID { get; set; }
        public int PLANID { get; set; }
        public int CITYID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// CityName is settable and is not looked up from CITYID here.
        /// </summary>
        public string CityName { get; set; }
    }
}
