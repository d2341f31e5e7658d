/*
 * Holds one user-area row flattened with its city, district, state and country ids and names, plus
 * a generic ID and NAME pair.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Common_UserArea
    {
        public int CITY_ID { get; set; }
        public string CITYNAME { get; set; }
        public Nullable<int> DISTRICT_ID { get; set; }
        public string DISTRICTNAME { get; set; }
        public Nullable<int> STATE_ID { get; set; }
        public string STATENAME { get; set; }
        public Nullable<int> COUNTRY_ID { get; set; }
        /// <summary>
        /// USER_AREA_ID, USER_ID and ID are non-nullable and read 0 until set.
        /// </summary>
        public int USER_AREA_ID { get; set; }
        public int USER_ID { get; set; }
        public string ISACTIVE { get; set; }
        public int ID { get; set; }
        public string NAME { get; set; }
    }
}
