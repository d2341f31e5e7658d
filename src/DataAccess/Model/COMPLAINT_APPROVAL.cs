/*
 * Entity Framework entity for one approval step of a complaint. It links to COMPLAINT_HDR through
 * COMPLAINTID and the virtual COMPLAINT_HDR property. It records the approval level, status,
 * approved value and remarks, plus credit note fields that COMPLAINT_HDR also has.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class COMPLAINT_APPROVAL
    {
        public int COMPLAINT_APPID { get; set; }
        public int COMPLAINTID { get; set; }
        public int APPROVALID { get; set; }
        public Nullable<int> FOLLOWUPID { get; set; }
        /// <summary>
        /// APPROVALLEVEL and APPROVALSTATUS are non-nullable ints, so a new instance starts both at
        /// 0 until they are set.
        /// </summary>
        public int APPROVALLEVEL { get; set; }
        public Nullable<System.DateTime> ASSIGNFROM_DATE { get; set; }
        public Nullable<System.DateTime> ASSIGNTO_DATE { get; set; }
        public Nullable<System.DateTime> APPROVEDDATE { get; set; }
        public int APPROVALSTATUS { get; set; }
        public Nullable<decimal> APPROVEDVALUE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string APPROVALREMARKS { get; set; }
        public string CREDITNOTENUMBER { get; set; }
        public Nullable<System.DateTime> CREDITNOTEDATE { get; set; }
        public Nullable<int> DEPARTMENTID { get; set; }
    
        /// <summary>
        /// CM_EMP and CM_EMP1 both point at CM_EMP rows, so callers must pick the right one of the
        /// two; both are virtual and can load lazily.
        /// </summary>
        public virtual CM_EMP CM_EMP { get; set; }
        public virtual CM_EMP CM_EMP1 { get; set; }
        public virtual COMPLAINT_HDR COMPLAINT_HDR { get; set; }
    }
}
