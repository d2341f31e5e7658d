/*
 * Places one party, by PARTY_ID, in a party group given by PARTYGRPHDR_ID, with an active flag and
 * audit fields. Audit names here are CREATEDON, MODIFYBY and MODIFYON.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class PARTY_GROUP_DTL
    {
        public int PARTYGRPDTL_ID { get; set; }
        public Nullable<int> PARTYGRPHDR_ID { get; set; }
        public Nullable<int> PARTY_ID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    
        /// <summary>
        /// Two references to PARTY_GROUP_HDR sit against one PARTYGRPHDR_ID, matching the two
        /// PARTY_GROUP_DTL collections on the header.
        /// </summary>
        public virtual PARTY_GROUP_HDR PARTY_GROUP_HDR { get; set; }
        public virtual PARTY_GROUP_HDR PARTY_GROUP_HDR1 { get; set; }
    }
}
