/*
 * Holds one state with code, name, description, active flag, a nullable country id and audit
 * fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class StateMaster
    {
        public int STATE_ID { get; set; }
        public string STATECODE { get; set; }
        public string STATENAME { get; set; }
        public string STATEDESC { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<int> COUNTRY_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// CountryName is a display value carried beside COUNTRY_ID; nothing here keeps the two in
        /// agreement.
        /// </summary>
        public string CountryName { get; set; }
    }
}
