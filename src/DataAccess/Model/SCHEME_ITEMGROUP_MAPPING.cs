/*
 * Maps one scheme to one item group by key. Only the scheme side has a navigation property;
 * ITEMGROUP_ID is a bare number with no linked object here.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SCHEME_ITEMGROUP_MAPPING
    {
        public int SCHEME_ITEMGROUP_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int ITEMGROUP_ID { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    
        public virtual SCHEME_HDR SCHEME_HDR { get; set; }
    }
}
