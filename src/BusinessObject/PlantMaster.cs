/*
 * Holds a plant with its ORG_ID link, code and description, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PlantMaster
    {
        public int PLANT_ID { get; set; }
        public int ORG_ID { get; set; }
        public string PLANTCODE { get; set; }
        public string PLANTDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable, unlike MODIFIEDDATE, so it reads DateTime.MinValue until set.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
