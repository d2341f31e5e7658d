/*
 * Stores one reported position per LOC_ID. LATITUDE and LONGITUDE are strings, so parsing them
 * into numbers is left to whoever reads them.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UserLatLongMaster
    {
        public int LOC_ID { get; set; }
        public Nullable<int> USER_ID { get; set; }
        public string LATITUDE { get; set; }
        public string LONGITUDE { get; set; }
        public string LOCATION { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
