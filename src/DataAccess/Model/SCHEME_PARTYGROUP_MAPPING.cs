/*
 * Joins one scheme to one party group, holding both keys as ints and both related objects as
 * virtual properties. CREATEDON is nullable here, unlike in SCHEME_ITEMGROUP_MAPPING.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SCHEME_PARTYGROUP_MAPPING
    {
        public int SCHEME_GROUP_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int PARTYGROUP_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    
        public virtual PARTY_GROUP_HDR PARTY_GROUP_HDR { get; set; }
        public virtual SCHEME_HDR SCHEME_HDR { get; set; }
    }
}
