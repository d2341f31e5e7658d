/*
 * Entity Framework entity joining a DSR_HDR plan to a CM_CITY. PLANID and CITYID are non-nullable
 * ints, so each row names both, and each has a virtual reference.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class DSR_PLANEDCITIES
    {
        public int PLANEDCITIES_ID { get; set; }
        public int PLANID { get; set; }
        public int CITYID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual CM_CITY CM_CITY { get; set; }
        public virtual DSR_HDR DSR_HDR { get; set; }
    }
}
