/*
 * Describes a claim reason with CLAIMCODE, a name, a string flag and stamps. Its two collections,
 * CLAIMREASON_SUBCATEGORY_MAPPPING and CLAIM_DTL, are both started as empty HashSets by the
 * constructor, so additions need no null check.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_CLAIMREASON
    {
        public CM_CLAIMREASON()
        {
            this.CLAIMREASON_SUBCATEGORY_MAPPPING = new HashSet<CLAIMREASON_SUBCATEGORY_MAPPPING>();
            this.CLAIM_DTL = new HashSet<CLAIM_DTL>();
        }
    
        /// <summary>
        /// CLAIMREASONID is a non-nullable int and reads 0 until it is set.
        /// </summary>
        public int CLAIMREASONID { get; set; }
        public string CLAIMCODE { get; set; }
        public string CLAIMREASONNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CLAIMREASON_SUBCATEGORY_MAPPPING> CLAIMREASON_SUBCATEGORY_MAPPPING { get; set; }
        public virtual ICollection<CLAIM_DTL> CLAIM_DTL { get; set; }
    }
}
