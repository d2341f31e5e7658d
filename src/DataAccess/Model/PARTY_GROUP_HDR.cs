/*
 * Represents a party group with its code, name, description, active flag, optional PLANTID and
 * audit fields. The constructor creates all four related collections empty: the two detail sets
 * plus FOC_DEALER_GROUP and SCHEME_PARTYGROUP_MAPPING. A detail row added to a header collection
 * is not checked against its own PARTYGRPHDR_ID.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class PARTY_GROUP_HDR
    {
        public PARTY_GROUP_HDR()
        {
            this.PARTY_GROUP_DTL = new HashSet<PARTY_GROUP_DTL>();
            // PARTY_GROUP_DTL1 is a separate set from PARTY_GROUP_DTL, matching the
            // PARTY_GROUP_HDR1 reference on the detail side.
            this.PARTY_GROUP_DTL1 = new HashSet<PARTY_GROUP_DTL>();
            this.FOC_DEALER_GROUP = new HashSet<FOC_DEALER_GROUP>();
            this.SCHEME_PARTYGROUP_MAPPING = new HashSet<SCHEME_PARTYGROUP_MAPPING>();
        }
        
        public int PARTYGRPHDR_ID { get; set; }
        public string PARTYGRPCODE { get; set; }
        public string PARTYGRPDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public string PARTYGRPNAME { get; set; }
        /// <summary>
        /// Held only as a nullable id, with no plant reference declared here.
        /// </summary>
        public Nullable<int> PLANTID { get; set; }
    
        public virtual ICollection<PARTY_GROUP_DTL> PARTY_GROUP_DTL { get; set; }
        public virtual ICollection<PARTY_GROUP_DTL> PARTY_GROUP_DTL1 { get; set; }
        public virtual ICollection<FOC_DEALER_GROUP> FOC_DEALER_GROUP { get; set; }
        public virtual ICollection<SCHEME_PARTYGROUP_MAPPING> SCHEME_PARTYGROUP_MAPPING { get; set; }
    }
}
