/*
 * Adds one party to a party group, both linked by nullable IDs, with a string active flag and
 * audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PartyGroupDtlMaster
    {
        /// <summary>
        /// Own key, which reads 0 until set.
        /// </summary>
        public int PARTYGRPDTL_ID { get; set; }
        public Nullable<int> PARTYGRPHDR_ID { get; set; }
        public Nullable<int> PARTY_ID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    }
}
