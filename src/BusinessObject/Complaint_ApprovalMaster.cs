/*
 * Holds one approval step of a complaint: approver, follow-up and department ids with their names,
 * level, assignment window, status, approved value, remarks and credit note.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Complaint_ApprovalMaster
    {
        public int COMPLAINT_APPID { get; set; }
        public int COMPLAINTID { get; set; }
        public int APPROVALID { get; set; }
        public string APPROVERNAME { get; set; }
        public Nullable<int> FOLLOWUPID { get; set; }
        public string FOLLOWUPNAME { get; set; }
        public Nullable<int> DEPARTMENTID { get; set; }
        public string DEPARTMENTNAME { get; set; }
        /// <summary>
        /// APPROVALLEVEL and APPROVALSTATUS are non-nullable ints, so they read 0 when unset.
        /// </summary>
        public int APPROVALLEVEL { get; set; }
        /// <summary>
        /// ASSIGNFROM_DATE and ASSIGNTO_DATE are nullable, and no order between them is enforced.
        /// </summary>
        public Nullable<System.DateTime> ASSIGNFROM_DATE { get; set; }
        public Nullable<System.DateTime> ASSIGNTO_DATE { get; set; }
        public Nullable<System.DateTime> APPROVEDDATE { get; set; }
        public int APPROVALSTATUS { get; set; }
        public string APPROVALSTATUSNAME { get; set; }
        public Nullable<decimal> APPROVEDVALUE { get; set; }
        public string APPROVALREMARKS { get; set; }
        public string CREDITNOTENUMBER { get; set; }
        public Nullable<System.DateTime> CREDITNOTEDATE { get; set; }
    }
}
