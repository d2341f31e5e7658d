/*
 * Holds one city class as plain properties: code, name, description, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CityClassMaster
    {
        /// <summary>
        /// CITYCLASS_ID reads 0 until set, and CityMaster carries a nullable property of the same
        /// name.
        /// </summary>
        public int CITYCLASS_ID { get; set; }
        public string CLASSCODE { get; set; }
        public string CLASSNAME { get; set; }
        public string CLASSDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
