/*
 * Pairs a nullable ZONE_ID with a nullable STATE_ID and carries ZoneStateName as text beside them.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ZoneStateMaster
    {
        public int ZONE_STATE_ID { get; set; }
        public Nullable<int> ZONE_ID { get; set; }
        public Nullable<int> STATE_ID { get; set; }
        public string ZoneStateName { get; set; }
    }
}
