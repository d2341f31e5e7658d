/*
 * Maps a case type to a zone with a revision number, active flag and stamps, and links to both
 * through CM_CASETYPE and CM_ZONE.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class CASETYPE_ZONE_MAPPING
    {
        public CASETYPE_ZONE_MAPPING()
        {
        }
    
        public int CASEZONEID { get; set; }
        public int CASETYPEID { get; set; }
        /// <summary>
        /// ZONEID is nullable while CASETYPEID is not, so a mapping always carries a case type key
        /// (0 if never set) but may lack a zone.
        /// </summary>
        public Nullable<int> ZONEID { get; set; }
        public Nullable<int> REVISION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual CM_CASETYPE CM_CASETYPE { get; set; }
        public virtual CM_ZONE CM_ZONE { get; set; }
    }
}
