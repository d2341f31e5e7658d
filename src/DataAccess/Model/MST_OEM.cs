/*
 * Represents an OEM entry with its name, code, active flag and creation and modification audit
 * fields.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class MST_OEM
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
