/*
 * Entity Framework entity for a complaint header: the complaint code and dates, and foreign key
 * ids for city, dealer, prospect, complaint type, case type and plant with matching virtual
 * references. It also holds the current status, approved value and level, and credit note details.
 * Its COMPLAINT_APPROVAL collection holds the approval steps whose COMPLAINT_HDR reference points
 * back here, so one header has many approvals.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    
    public class COMPLAINT_HDR
    {
        /// <summary>
        /// Starting COMPLAINT_APPROVAL as an empty HashSet lets code add approvals to a new header
        /// at once, without a null check.
        /// </summary>
        public COMPLAINT_HDR()
        {
            this.COMPLAINT_APPROVAL = new HashSet<COMPLAINT_APPROVAL>();
        }
    
        public int COMPLAINTID { get; set; }
        public string COMPLAINTCODE { get; set; }
        public Nullable<System.DateTime> COMPLAINTDATE { get; set; }
        public Nullable<int> CITYID { get; set; }
        public Nullable<int> PROSPECTTYPE_ID { get; set; }
        public Nullable<int> DEALERID { get; set; }
        public Nullable<int> PROSPECTID { get; set; }
        public Nullable<int> CTYPEID { get; set; }
        public Nullable<int> CASETYPEID { get; set; }
        public Nullable<int> INVOICEID { get; set; }
        public string COMPLAINTREMARK { get; set; }
        public Nullable<System.DateTime> RECEIPT_DATE { get; set; }
        /// <summary>
        /// COMPLAINTSTATUS is a non-nullable int and defaults to 0 on a new instance, while
        /// APPROVEDLEVEL beside it may stay null.
        /// </summary>
        public int COMPLAINTSTATUS { get; set; }
        public Nullable<decimal> APPROVEVALUE { get; set; }
        public Nullable<int> APPROVEBYID { get; set; }
        public string ATTACHEDDOCUMENT { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> APPROVEDLEVEL { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string COMPLAINT_SOURCE { get; set; }
        public Nullable<int> NORMDAYS { get; set; }
        public Nullable<int> CREATORID { get; set; }
        public string CREDITNOTENUMBER { get; set; }
        public Nullable<System.DateTime> CREDITNOTEDATE { get; set; }
    
        public virtual ADM_DEALER ADM_DEALER { get; set; }
        public virtual CM_CASETYPE CM_CASETYPE { get; set; }
        public virtual CM_CITY CM_CITY { get; set; }
        public virtual CM_COMPLAINTTYPE CM_COMPLAINTTYPE { get; set; }
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual CM_PROSPECT_TYPE CM_PROSPECT_TYPE { get; set; }
        /// <summary>
        /// The collection is virtual, so Entity Framework can load it lazily on first access when
        /// the header comes from a context as a proxy.
        /// </summary>
        public virtual ICollection<COMPLAINT_APPROVAL> COMPLAINT_APPROVAL { get; set; }
        public virtual PROSPECT_HDR PROSPECT_HDR { get; set; }
    }
}
