/*
 * Holds the header of one complaint: code, date, city, party and type links, invoice, remarks,
 * status, approval value and level, plant, source, norm days, creator and credit note. Values are
 * stored as assigned, and no property is computed from another.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Complaint_HDRMaster
    {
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
        /// COMPLAINTSTATUS is a non-nullable int, so an unset complaint reads status 0.
        /// </summary>
        public int COMPLAINTSTATUS { get; set; }
        public Nullable<decimal> APPROVEVALUE { get; set; }
        public Nullable<int> APPROVEBYID { get; set; }
        public string ATTACHEDDOCUMENT { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// APPROVEDLEVEL is nullable, unlike APPROVALLEVEL in Complaint_ApprovalMaster.
        /// </summary>
        public Nullable<int> APPROVEDLEVEL { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string COMPLAINT_SOURCE { get; set; }
        public Nullable<int> NORMDAYS { get; set; }
        public Nullable<int> CREATORID { get; set; }
        public string CREDITNOTENUMBER { get; set; }
        public Nullable<System.DateTime> CREDITNOTEDATE { get; set; }
        /// <summary>
        /// IsValueFinalApproved is a plain bool and reads false until set.
        /// </summary>
        public bool IsValueFinalApproved { get; set; }
        /// <summary>
        /// ExsistCount is a nullable int, so a null count is distinct from 0.
        /// </summary>
        public Nullable<int> ExsistCount { get; set; }
    }
}
