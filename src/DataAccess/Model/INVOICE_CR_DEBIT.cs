/*
 * Attaches an AMOUNT of some DOCUMENTTYPE to an optional INVOICE_ID, with an INVOICE_HDR reference
 * beside the id. DOCUMENTTYPE is a free string, so nothing here limits which document kinds occur.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class INVOICE_CR_DEBIT
    {
        public int INVOICE_CR_DEBIT_ID { get; set; }
        public Nullable<int> INVOICE_ID { get; set; }
        public string DOCUMENTTYPE { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual INVOICE_HDR INVOICE_HDR { get; set; }
    }
}
