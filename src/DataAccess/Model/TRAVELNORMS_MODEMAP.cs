/*
 * Links a travel norm header to a travel mode. Both keys are required ints with matching virtual
 * objects, so one header maps to many modes through many rows.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class TRAVELNORMS_MODEMAP
    {
        public int TRAVELNORMS_MODEMAPID { get; set; }
        public int TRAVELNORMSID { get; set; }
        public int TRAVELMODEID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual CM_TRAVELMODE CM_TRAVELMODE { get; set; }
        public virtual TRAVELNORMS_HDR TRAVELNORMS_HDR { get; set; }
    }
}
