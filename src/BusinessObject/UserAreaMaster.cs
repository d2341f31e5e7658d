/*
 * Links a CITY_ID to a USER_ID. CityIdString holds text beside the int CITY_ID, and nothing here
 * keeps the two in step.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UserAreaMaster
    {
        public int USER_AREA_ID { get; set; }
        public int CITY_ID { get; set; }
        public int USER_ID { get; set; }
        public string ISACTIVE { get; set; }
        public string CityIdString { get; set; }
    }
}
