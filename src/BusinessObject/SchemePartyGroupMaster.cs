/*
 * Links one scheme to one party group by SCHEME_ID and PARTYGROUP_ID, with nullable creation and
 * modification dates and text user fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemePartyGroupMaster
    {
        public int SCHEME_GROUP_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int PARTYGROUP_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    }
}
