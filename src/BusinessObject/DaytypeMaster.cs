/*
 * Holds one day type with its code, name, remarks, active flag, audit fields and the ISCITYDISPLAY
 * flag.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DaytypeMaster
    {
        public int DAYTYPE_ID { get; set; }
        public string DAYTYPECODE { get; set; }
        public string DAYTYPENAME { get; set; }
        public string DAYREMARKS { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// ISCITYDISPLAY is a string flag, and the class puts no limit on its value.
        /// </summary>
        public string ISCITYDISPLAY { get; set; }
    }
}
