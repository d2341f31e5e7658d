/*
 * Holds one OEM entry by ID, name and code, with a string active flag and audit fields. Every
 * member is a plain auto-property.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class OemMaster
    {
        public int OEM_ID { get; set; }
        public string OEM_NAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string OEM_CODE { get; set; }
    }
}
