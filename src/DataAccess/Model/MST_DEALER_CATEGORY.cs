/*
 * Represents a dealer category with its code, name, description, active flag and audit fields. It
 * also holds collections of related ADM_DEALER and PROSPECT_HDR entities, which the constructor
 * creates empty.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_DEALER_CATEGORY
    {
        public MST_DEALER_CATEGORY()
        {
            this.ADM_DEALER = new HashSet<ADM_DEALER>();
            this.PROSPECT_HDR = new HashSet<PROSPECT_HDR>();
        }
        
        public int DEALERCATEGORY_ID { get; set; }
        public string DEALERCATEGORYCODE { get; set; }
        public string DEALERCATEGORYNAME { get; set; }
        public string DEALERCATEGORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Unlike MODIFIEDDATE this is a non-nullable DateTime, so an entity whose creation date is
        /// never set carries DateTime.MinValue rather than no value.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<ADM_DEALER> ADM_DEALER { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR { get; set; }
    }
}
