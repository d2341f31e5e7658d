/*
 * Links one claim reason to one sub-category; all three ints are non-nullable and read 0 until
 * set, and both links are exposed as navigation references.
 */
namespace DataAccess.Model
{
    public partial class CLAIMREASON_SUBCATEGORY_MAPPPING
    {
        public CLAIMREASON_SUBCATEGORY_MAPPPING()
        {
        }
    
        public int CLAIMSUBCATEGORYID { get; set; }
        public int CLAIMREASONID { get; set; }
        public int SUBCATEGORY_ID { get; set; }
    
        public virtual CM_CLAIMREASON CM_CLAIMREASON { get; set; }
        public virtual CM_SUB_CATEGORY CM_SUB_CATEGORY { get; set; }
    }
}
