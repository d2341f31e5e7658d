/*
 * Holds a zone under an optional COUNTRY_ID, with CountryName as text beside it. It also has three
 * lists for state choices: state ids as strings, and two lists of ZoneStateMaster.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ZoneMaster
    {
        public int ZONE_ID { get; set; }
        public string ZONENAME { get; set; }
        public string ZONEDESC { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<int> COUNTRY_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string ZONE_CODE { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// None of the three lists is initialized, so each is null until assigned and must be
        /// checked before use.
        /// </summary>
        public List<string> selectedStateIdList { get; set; }
        public List<ZoneStateMaster> zoneStateMasterList { get; set; }
        public List<ZoneStateMaster> selectedzoneStateMasterList { get; set; }
    }
}
