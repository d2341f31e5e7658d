/*
 * Records a STATUS string against a scheme and a user, with creator and a nullable CREATEDDATE. It
 * has no navigation properties.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SCHEME_STATUSLOG
    {
        public int SCH_LOGID { get; set; }
        public int SCHEME_ID { get; set; }
        public string STATUS { get; set; }
        public int USER_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
