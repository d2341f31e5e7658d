/*
 * Heads a travel norm with a code, an optional designation and an active flag, and owns a set of
 * travel-mode mappings.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class TRAVELNORMS_HDR
    {
        public TRAVELNORMS_HDR()
        {
            // The set starts empty, so modes can be added to a new header directly without a null
            // check.
            this.TRAVELNORMS_MODEMAP = new HashSet<TRAVELNORMS_MODEMAP>();
        }
    
        public int TRAVELNORMSID { get; set; }
        public string TRAVELNORMSCODE { get; set; }
        public Nullable<int> DESIGNATIONID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<TRAVELNORMS_MODEMAP> TRAVELNORMS_MODEMAP { get; set; }
    }
}
