/*
 * Holds one travel approval header for a designation, with an active flag and audit fields, plus a
 * list of TravelApprovalDtlMaster levels that is null until assigned and is not checked against
 * TVLAPPROVALID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelApprovalHdrMaster
    {
        public int TVLAPPROVALID { get; set; }
        public Nullable<int> DESIGNATIONID { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
        public List<TravelApprovalDtlMaster> travelApprovalDtlMasterLsit { get; set; }
    }
}
