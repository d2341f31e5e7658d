/*
 * Models one claim row. It holds its own numbers, dates and remarks; scalar ids for dealer,
 * prospect type, prospect, status and plant; reference properties to related rows; and a CLAIM_DTL
 * collection. The constructor starts CLAIM_DTL as an empty set, while the single references stay
 * null until assigned. Totals are stored as given, and nothing in this class sums them from
 * CLAIM_DTL.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CLAIM_HDR
    {
        /// <summary>
        /// Giving CLAIM_DTL an empty HashSet means a new claim can take rows through CLAIM_DTL.Add
        /// without a null check. It becomes null again only if a caller assigns null.
        /// </summary>
        public CLAIM_HDR()
        {
            this.CLAIM_DTL = new HashSet<CLAIM_DTL>();
        }
    
        public int CLAIMID { get; set; }
        public string CLAIMNO { get; set; }
        public Nullable<System.DateTime> CLAIMDATE { get; set; }
        public Nullable<int> DEALERID { get; set; }
        public Nullable<int> PROSPECTTYPE_ID { get; set; }
        public Nullable<int> PROSPECTID { get; set; }
        public Nullable<int> CLAIMSTATUSID { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string REMARKS { get; set; }
        public string MAIL_ATTACHMENT { get; set; }
        public Nullable<int> SAP_STATUS { get; set; }
        public string SAP_DOC_NOTE { get; set; }
        public Nullable<System.DateTime> SAP_ORDER_DATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string TRANSPORTERNAME { get; set; }
        public string GR_RRNO { get; set; }
        public Nullable<System.DateTime> GRRRDATE { get; set; }
        public string DOCNO { get; set; }
        public Nullable<System.DateTime> DOCDATE { get; set; }
        /// <summary>
        /// The money and quantity fields are nullable decimals, so null marks an amount that was
        /// not entered, which is distinct from 0.
        /// </summary>
        public Nullable<decimal> F_TOPAIDAMT { get; set; }
        public Nullable<decimal> F_TOAMT { get; set; }
        /// <summary>
        /// NOCASES and WEIGHTKG are strings, so a value such as "12" must be parsed before any
        /// arithmetic.
        /// </summary>
        public string NOCASES { get; set; }
        public string WEIGHTKG { get; set; }
        public string BP_REMARKS { get; set; }
        public string INVOICENO { get; set; }
        public Nullable<System.DateTime> INVOICEDATE { get; set; }
        public Nullable<decimal> INVOICEAMT { get; set; }
        public string PROSPECTNAME { get; set; }
        public string PROSPECTADDRESS { get; set; }
        public string GATEENTRYNO { get; set; }
        public Nullable<System.DateTime> GATEENTRYDATE { get; set; }
        public string OURSRNO { get; set; }
        public Nullable<System.DateTime> OURSRDATE { get; set; }
        public string OURREMARK { get; set; }
        public Nullable<decimal> TOTALDLRCLAIMQTY { get; set; }
        public Nullable<decimal> TOTALHORCVQTY { get; set; }
        public string RM_REMARKS { get; set; }
        public Nullable<decimal> TOTALVALUERECIVED { get; set; }
        public Nullable<decimal> TOTALVALUECLAIM { get; set; }
    
        public virtual ADM_DEALER ADM_DEALER { get; set; }
        public virtual ICollection<CLAIM_DTL> CLAIM_DTL { get; set; }
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual CM_PROSPECT_TYPE CM_PROSPECT_TYPE { get; set; }
        public virtual PROSPECT_HDR PROSPECT_HDR { get; set; }
    }
}
