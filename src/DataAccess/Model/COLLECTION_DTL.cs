/*
 * Holds one line of a collection: accounting document, posting and document dates, bill and
 * invoice details, and the amount, bill, discount, net and received figures, with a string
 * ISAMOUNTRECEIVED flag. It links up to its COLLECTION_HDR and to two INVOICE_HDR references.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class COLLECTION_DTL
    {
        public int COLLECTIONDTLID { get; set; }
        public Nullable<int> COLLECTIONID { get; set; }
        public Nullable<int> INVOICEID { get; set; }
        public string ACCOUNTDOCNO { get; set; }
        public Nullable<System.DateTime> POSTINGDATE { get; set; }
        public Nullable<System.DateTime> DOCUMENTDATE { get; set; }
        public string BILLNO { get; set; }
        public string DOCUMENTTYPE { get; set; }
        public string ITEMTEXT { get; set; }
        public string CURRENCY { get; set; }
        public string INDICATOR { get; set; }
        public string REFERENCEDOCUMENTNO { get; set; }
        public Nullable<System.DateTime> BILLDATE { get; set; }
        /// <summary>
        /// All amounts are nullable decimals; lifted arithmetic turns any null operand into null,
        /// so 100m - (decimal?)null is null, not 100.
        /// </summary>
        public Nullable<decimal> AMOUNT { get; set; }
        public Nullable<decimal> BILLAMOUNT { get; set; }
        public Nullable<decimal> CASHDISCOUNT { get; set; }
        public Nullable<decimal> NETAMOUNT { get; set; }
        public Nullable<decimal> RECIVEDAMOUNT { get; set; }
        public string ISAMOUNTRECEIVED { get; set; }
        public Nullable<System.DateTime> INVOICEDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual COLLECTION_HDR COLLECTION_HDR { get; set; }
        public virtual INVOICE_HDR INVOICE_HDR { get; set; }
        /// <summary>
        /// Separate reference of the same type as INVOICE_HDR; the two are distinct relationships
        /// and may point at different rows.
        /// </summary>
        public virtual INVOICE_HDR INVOICE_HDR1 { get; set; }
    }
}
