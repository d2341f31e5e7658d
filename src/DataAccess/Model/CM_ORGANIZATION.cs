/*
 * Describes an organization with ORGCODE, ORGNAME, a flag and stamps. The constructor starts its
 * CM_PLANT collection as an empty HashSet, so plants can be added to a new instance without a null
 * check.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_ORGANIZATION
    {
        public CM_ORGANIZATION()
        {
            this.CM_PLANT = new HashSet<CM_PLANT>();
        }
    
        public int ORG_ID { get; set; }
        public string ORGCODE { get; set; }
        public string ORGNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CM_PLANT> CM_PLANT { get; set; }
    }
}
