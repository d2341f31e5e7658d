/*
 * Ties an optional FOCSCHEMEID to an optional PARTYGRPHDR_ID, with FOC_SCHEME_HDR and
 * PARTY_GROUP_HDR references beside the ids. Nothing in this class keeps an id and its reference
 * in agreement.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class FOC_DEALER_GROUP
    {
        public int FOCDEALERGROUPID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public Nullable<int> PARTYGRPHDR_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual FOC_SCHEME_HDR FOC_SCHEME_HDR { get; set; }
        public virtual PARTY_GROUP_HDR PARTY_GROUP_HDR { get; set; }
    }
}
