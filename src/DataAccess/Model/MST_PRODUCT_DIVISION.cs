/*
 * Represents a product division with its code, name, description, active flag and audit fields. It
 * also holds collections of related ADM_DEALER and PROSPECT_HDR entities, which the constructor
 * creates empty.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_PRODUCT_DIVISION
    {
        public MST_PRODUCT_DIVISION()
        {
            this.ADM_DEALER = new HashSet<ADM_DEALER>();
            this.PROSPECT_HDR = new HashSet<PROSPECT_HDR>();
        }
        
        public int PRODUCTDIVISION_ID { get; set; }
        public string PRODUCTDIVISIONCODE { get; set; }
        public string PRODUCTDIVISIONNAME { get; set; }
        public string PRODUCTDIVISIONDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        /// <summary>
        /// Named MODIFEDDATE here, not MODIFIEDDATE as in MST_DEALER_CATEGORY.
        /// </summary>
        public Nullable<System.DateTime> MODIFEDDATE { get; set; }
    
        public virtual ICollection<ADM_DEALER> ADM_DEALER { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR { get; set; }
    }
}
