/*
 * Models a zone with name, description, ZONE_CODE and an optional country, and reaches its
 * CASETYPE_ZONE_MAPPING rows. The constructor starts that collection empty, so it is non-null on a
 * new zone.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_ZONE
    {
        public CM_ZONE()
        {
            this.CASETYPE_ZONE_MAPPING = new HashSet<CASETYPE_ZONE_MAPPING>();
        }
    
        public int ZONE_ID { get; set; }
        public string ZONENAME { get; set; }
        public string ZONEDESC { get; set; }
        public string ISACTIVE { get; set; }
        /// <summary>
        /// Nullable: a zone may carry no country id.
        /// </summary>
        public Nullable<int> COUNTRY_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string ZONE_CODE { get; set; }
    
        public virtual ICollection<CASETYPE_ZONE_MAPPING> CASETYPE_ZONE_MAPPING { get; set; }
        public virtual CM_COUNTRY CM_COUNTRY { get; set; }
    }
}
