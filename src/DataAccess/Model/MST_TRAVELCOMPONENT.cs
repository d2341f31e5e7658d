/*
 * Represents a travel component with its code, name, description and the ISACTIVE and
 * ISCITYCLASSCOMP flags, plus audit fields. Its TRAVELNORMS_DTL collection, created empty by the
 * constructor, is the same element type that MST_CITYCLASS collects.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_TRAVELCOMPONENT
    {
        public MST_TRAVELCOMPONENT()
        {
            this.TRAVELNORMS_DTL = new HashSet<TRAVELNORMS_DTL>();
        }
        
        public int TRAVELCOMPID { get; set; }
        public string COMPONENTCODE { get; set; }
        public string COPONENTNAME { get; set; }
        public string COPONENTDESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        /// <summary>
        /// A string flag; this class sets no allowed values.
        /// </summary>
        public string ISCITYCLASSCOMP { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<TRAVELNORMS_DTL> TRAVELNORMS_DTL { get; set; }
    }
}
