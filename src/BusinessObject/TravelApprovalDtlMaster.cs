/*
 * Holds one approval level of a travel approval header: the header id, the approving designation,
 * a level number and an ISFINALAPPROVAL flag kept as a string.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelApprovalDtlMaster
    {
        public int TVLAPPROVALDTLID { get; set; }
        public Nullable<int> TVLAPPROVALID { get; set; }
        public Nullable<int> APPROVAL_DESIGNATIONID { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<int> APPROVALLEVEL { get; set; }
        public string ISFINALAPPROVAL { get; set; }
    }
}
