/*
 * Holds a designation's key, code, name, string flag and stamps as plain properties with no
 * related collections, so DESIGNATION_ID reads 0 on a new instance.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_DESIGNATION
    {
        public int DESIGNATION_ID { get; set; }
        public string DESIGNATIONCODE { get; set; }
        public string DESIGNATIONNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    

    }
}
