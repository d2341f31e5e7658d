/*
 * Holds one address of a prospect, with landmark, pin and city links, a contact person and
 * numbers, a default flag and coordinates.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ProspectAddressMaster
    {
        public int PROSPECTADDRESS_ID { get; set; }
        public int PROSPECT_ID { get; set; }
        public string PROSPECT_ADDRESS1 { get; set; }
        public string PROSPECT_ADDRESS2 { get; set; }
        public string PROSPECT_LANDMARK { get; set; }
        /// <summary>
        /// PIN_ID and CITY_ID are non-nullable and read 0 when not set.
        /// </summary>
        public int PIN_ID { get; set; }
        public int CITY_ID { get; set; }
        public string CONTACTPERSON { get; set; }
        public string MOBILENO { get; set; }
        public string PHONENO { get; set; }
        public string EMAIL { get; set; }
        /// <summary>
        /// The default flag is a string.
        /// </summary>
        public string IS_DEFAULT { get; set; }
        /// <summary>
        /// Coordinates are strings here, while ProspectMaster keeps its own as nullable decimals.
        /// </summary>
        public string LATITUDE { get; set; }
        public string LONGITUDE { get; set; }
    }
}
