/*
 * Holds a district record linked to a state through STATE_ID, with create and modify audit fields
 * and two extra name fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DistrictMaster
    {
        public int DISTRICT_ID { get; set; }
        public string DISTRICTCODE { get; set; }
        public string DISTRICTNAME { get; set; }
        public string DISTRICTDESC { get; set; }
        public string ISACTIVE { get; set; }
        /// <summary>
        /// Nullable, so a district can exist with no state set.
        /// </summary>
        public Nullable<int> STATE_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// CountryName and StateName are plain strings carried with the record, separate from the
        /// numeric STATE_ID link.
        /// </summary>
        public string CountryName { get; set; }
        public string StateName { get; set; }
    }
}
