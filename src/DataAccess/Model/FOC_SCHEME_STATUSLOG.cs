/*
 * Entity Framework entity recording a STATUS string for a FOC_SCHEME_HDR by an ADM_USER.
 * FOCSCHEMEID and USER_ID are required, and each has a virtual reference.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_SCHEME_STATUSLOG
    {
        public int SCHFOCLOGID { get; set; }
        public int FOCSCHEMEID { get; set; }
        public string STATUS { get; set; }
        public int USER_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual FOC_SCHEME_HDR FOC_SCHEME_HDR { get; set; }
    }
}
