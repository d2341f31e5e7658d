/*
 * Describes a user type with a name, description, code, active flag and stamps, and lists the
 * users of that type; the constructor starts that list as an empty HashSet. Its stamp fields are
 * CREATEDON and MODIFIEDON rather than the CREATEDDATE and MODIFIEDDATE names used by the other
 * classes.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class ADM_USER_TYPE
    {
        public ADM_USER_TYPE()
        {
            this.ADM_USER = new HashSet<ADM_USER>();
        }
    
        public int USERTYPE_ID { get; set; }
        public string USERTYPE_NAME { get; set; }
        public string USERTYPE_DESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDON { get; set; }
        public string CODE { get; set; }
    
        public virtual ICollection<ADM_USER> ADM_USER { get; set; }
    }
}
