/*
 * Describes a travel mode with code, name, description, MODETYPE and an optional RATE, and reaches
 * its TRAVELNORMS_MODEMAP rows, which the constructor starts as an empty HashSet.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_TRAVELMODE
    {
        public CM_TRAVELMODE()
        {
            this.TRAVELNORMS_MODEMAP = new HashSet<TRAVELNORMS_MODEMAP>();
        }
    
        public int TRAVELMODEID { get; set; }
        public string TRAVELMODECODE { get; set; }
        public string TRAVELMODENAME { get; set; }
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// Nullable decimal: lifted arithmetic with a null RATE yields null, so 10 * RATE is null
        /// when RATE is unset, not 0.
        /// </summary>
        public Nullable<decimal> RATE { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODETYPE { get; set; }
    
        public virtual ICollection<TRAVELNORMS_MODEMAP> TRAVELNORMS_MODEMAP { get; set; }
    }
}
