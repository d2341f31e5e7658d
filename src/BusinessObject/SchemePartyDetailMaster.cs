/*
 * Links one scheme to one dealer by SCHEME_ID and DEALERID, with audit fields in which both
 * CREATEDON and MODIFYON are nullable.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemePartyDetailMaster
    {
        public int SCHEME_DLR_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int DEALERID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    }
}
