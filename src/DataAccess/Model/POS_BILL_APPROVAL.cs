/*
 * Records one approval of a POS bill header for an account: approver, date, status, approved
 * amount and remarks. It carries ids and matching ADM_USER, CM_ACCOUNT and POS_BILL_HDR
 * references.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class POS_BILL_APPROVAL
    {
        public int POSBILLAPPROVALID { get; set; }
        /// <summary>
        /// The three ids are non-nullable ints, so an unset one reads 0.
        /// </summary>
        public int POSBILLHDRID { get; set; }
        public int ACCOUNTID { get; set; }
        public int APPROVEDBYID { get; set; }
        /// <summary>
        /// APPROVEDDATE and CREATEDDATE are non-nullable, so an unset one reads DateTime.MinValue.
        /// </summary>
        public System.DateTime APPROVEDDATE { get; set; }
        /// <summary>
        /// A plain int; this class defines no status values.
        /// </summary>
        public int APPROVEDSTATUS { get; set; }
        public decimal APPROVEDAMOUNT { get; set; }
        public string REMARKS { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual CM_ACCOUNT CM_ACCOUNT { get; set; }
        public virtual POS_BILL_HDR POS_BILL_HDR { get; set; }
    }
}
