/*
 * Holds one city with its district and class links and audit fields, plus the district, state and
 * country names as extra strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CityMaster
    {
        public int CITY_ID { get; set; }
        public string CITYCODE { get; set; }
        public string CITYNAME { get; set; }
        public string CITYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<int> DISTRICT_ID { get; set; }
        public Nullable<int> CITYCLASS_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// DistrictName, StateName and CountryName are settable strings that are not looked up from
        /// DISTRICT_ID here, so they stay null until assigned.
        /// </summary>
        public string DistrictName { get; set; }
        public string StateName { get; set; }
        public string CountryName { get; set; }
    }
}
