/*
 * Records one approval action on a travel expense: the expense id, the approval id, a nullable
 * integer status, remarks and creator details.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelExpApprovalMaster
    {
        public int TRVLEXPAPRID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public Nullable<int> APPROVALID { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string REMARKS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
