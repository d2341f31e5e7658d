/*
 * Represents a financial year label with its active flag and audit fields, and a collection of
 * POS_BILL_HDR entities, which the constructor creates empty. POS_BILL_HDR carries a matching
 * MST_FINACIALYER reference property.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_FINACIALYER
    {
        public MST_FINACIALYER()
        {
            this.POS_BILL_HDR = new HashSet<POS_BILL_HDR>();
        }
        
        /// <summary>
        /// A plain int, so an unset key reads 0.
        /// </summary>
        public int FINACIALID { get; set; }
        public string FINACIALYEAR { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<POS_BILL_HDR> POS_BILL_HDR { get; set; }
    }
}
