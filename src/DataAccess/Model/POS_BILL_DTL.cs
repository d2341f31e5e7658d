/*
 * Records one detail row of a POS bill for an account: a month range, an expense amount, a receipt
 * date, the receiver, a status and remarks. It carries ids and matching ADM_USER, CM_ACCOUNT and
 * POS_BILL_HDR references.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class POS_BILL_DTL
    {
        /// <summary>
        /// The row key is named POSBILLDTL, while the header key here is POSBILLHDR_ID.
        /// </summary>
        public int POSBILLDTL { get; set; }
        public Nullable<int> POSBILLHDR_ID { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
        /// <summary>
        /// FROMMONTH and TOMONTH are nullable ints, and nothing here checks their range or order.
        /// </summary>
        public Nullable<int> FROMMONTH { get; set; }
        public Nullable<int> TOMONTH { get; set; }
        public Nullable<decimal> EXPAMOUNT { get; set; }
        public Nullable<System.DateTime> RECEIPTDATE { get; set; }
        /// <summary>
        /// Unlike the other ids this one is non-nullable, so an unset receiver reads 0.
        /// </summary>
        public int RECIVEDBYID { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string REMARKS { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual CM_ACCOUNT CM_ACCOUNT { get; set; }
        public virtual POS_BILL_HDR POS_BILL_HDR { get; set; }
    }
}
