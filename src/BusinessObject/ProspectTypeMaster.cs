/*
 * Holds a prospect type's code, name, description and ISACTIVE text as plain properties with no
 * logic; PROSPECTTYPE_ID is 0 and the dates are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ProspectTypeMaster
    {
        public int PROSPECTTYPE_ID { get; set; }
        public string PROSPECTTYPECODE { get; set; }
        public string PROSPECTTYPENAME { get; set; }
        public string PROSPECTTYPEDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
