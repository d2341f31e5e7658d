/*
 * Holds a vehicle type with a name, VEHICLETYPECODE, a string ISACTIVE flag, and creation and
 * change stamps. Only VEHICLETYPE_ID is non-nullable.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class VehicleTypeMaster
    {
        public int VEHICLETYPE_ID { get; set; }
        public string VEHICLETYPE_NAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string VEHICLETYPECODE { get; set; }
    }
}
