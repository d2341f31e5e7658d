/*
 * Holds a pin code entry with description, locality code and name, an optional city link, active
 * flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PinMaster
    {
        public int PIN_ID { get; set; }
        /// <summary>
        /// Text, so leading zeros and formatting are kept as given.
        /// </summary>
        public string PINCODE { get; set; }
        public string PINDESC { get; set; }
        public Nullable<int> CITY_ID { get; set; }
        public string LOCALITYCODE { get; set; }
        public string LOCALITYNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// Text carried beside CITY_ID; nothing here keeps the two in step.
        /// </summary>
        public string CityName { get; set; }
    }
}
