/*
 * Repeats CM_EMP's EMPCODE, EMPNAME, ISACTIVE and stamp columns under the same names, with its own
 * EMPLOGID key and a nullable EMP_ID, so matching values copy across by name.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_EMP_LOG
    {
        public int EMPLOGID { get; set; }
        public Nullable<int> EMP_ID { get; set; }
        public string EMPCODE { get; set; }
        public string EMPNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    

    }
}
