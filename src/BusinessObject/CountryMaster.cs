/*
 * Holds one country with its code, name, description, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CountryMaster
    {
        /// <summary>
        /// Program.Main leaves COUNTRY_ID at 0 when inserting, then reads it back from
        /// GetCountryList by matching COUNTRYNAME.
        /// </summary>
        public int COUNTRY_ID { get; set; }
        public string COUNTRYCODE { get; set; }
        public string COUNTRYNAME { get; set; }
        public string COUNTRYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
