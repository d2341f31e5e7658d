/*
 * Carries one TRAVELAMOUNT keyed by TRAVELNORMSDTLID and linked through nullable TRAVELNORMSID,
 * CITYCLASSID and TRAVELCOMPID, so any link may be absent and readers must test HasValue before
 * using it.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelNormsDTLMaster
    {
        public int TRAVELNORMSDTLID { get; set; }
        public Nullable<int> TRAVELNORMSID { get; set; }
        public Nullable<int> CITYCLASSID { get; set; }
        public Nullable<int> TRAVELCOMPID { get; set; }
        public Nullable<decimal> TRAVELAMOUNT { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
