/*
 * Describes a district under an optional STATE_ID with a CM_STATE reference. The id and the
 * reference are separate properties, and neither is set from the other inside this class.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_DISTRICT
    {
        public int DISTRICT_ID { get; set; }
        public string DISTRICTCODE { get; set; }
        public string DISTRICTNAME { get; set; }
        public string DISTRICTDESC { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<int> STATE_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual CM_STATE CM_STATE { get; set; }
    }
}
