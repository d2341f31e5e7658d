/*
 * Describes a sub-category within a product category, with code, name, description and audit data,
 * and reaches the claim-reason mapping rows and part families that refer to it. The constructor
 * starts both collections empty, so a new instance can take items at once.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_SUB_CATEGORY
    {
        public CM_SUB_CATEGORY()
        {
            this.CLAIMREASON_SUBCATEGORY_MAPPPING = new HashSet<CLAIMREASON_SUBCATEGORY_MAPPPING>();
            this.CM_PART_FAMILY = new HashSet<CM_PART_FAMILY>();
        }
    
        public int SUBCATEGORY_ID { get; set; }
        /// <summary>
        /// Non-nullable: each sub-category holds a product category id, 0 if never set.
        /// </summary>
        public int PRODUCTCATEGORY_ID { get; set; }
        public string SUBCATEGORYCODE { get; set; }
        public string SUBCATEGORYNAME { get; set; }
        public string SUBCATEGORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CLAIMREASON_SUBCATEGORY_MAPPPING> CLAIMREASON_SUBCATEGORY_MAPPPING { get; set; }
        public virtual ICollection<CM_PART_FAMILY> CM_PART_FAMILY { get; set; }
        public virtual CM_PRODUCT_CATEGORY CM_PRODUCT_CATEGORY { get; set; }
    }
}
