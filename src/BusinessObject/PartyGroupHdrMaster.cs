/*
 * Holds a party group header with code, name, description, active flag, optional plant and audit
 * fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PartyGroupHdrMaster
    {
        public int PARTYGRPHDR_ID { get; set; }
        public string PARTYGRPCODE { get; set; }
        public string PARTYGRPDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public string PARTYGRPNAME { get; set; }
        public Nullable<int> PLANTID { get; set; }
        /// <summary>
        /// A list of detail IDs held as strings. It is null on a new instance and must be assigned
        /// before use.
        /// </summary>
        public List<string> PartyGrpDTL_IDs { get; set; }
    }
}
