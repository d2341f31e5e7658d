/*
 * Plain entity with the same scalar columns as INVOICE_HDR but no navigation properties or
 * collections, mapped by DraledexEntities to its own INVOICE_HDR_OLd table. INVOICE_ID is its key
 * because it is the first property. DEALERID is only an integer column here, since the model holds
 * no relationship to a dealer, so any join to ADM_DEALER or INVOICE_HDR must be written in the
 * query.
 */
namespace DataAccess.Model
{
    using System;
    
    public class INVOICE_HDR_OLd
    {
        public int INVOICE_ID { get; set; }
        public int DEALERID { get; set; }
        public string INVOICENUMBER { get; set; }
        public Nullable<System.DateTime> INVOICEDATE { get; set; }
        public string PARTICULARS { get; set; }
        public Nullable<int> PENDINGDAY { get; set; }
        public string LRNUMBER { get; set; }
        public Nullable<System.DateTime> LRDATE { get; set; }
        public string INVOICETYPE { get; set; }
        public string BILLINGADDRESS { get; set; }
        public string SHIPPINGADDRESS { get; set; }
        public string TRANSPORTMODE { get; set; }
        public string VEHICHLENUMBER { get; set; }
        public string TRANSPORT { get; set; }
        public Nullable<System.DateTime> PREPARATIONDATE { get; set; }
        public Nullable<System.TimeSpan> PREPARATIONTIME { get; set; }
        public string EWAYBILLNUMBER { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
        public Nullable<decimal> INVOICEAMOUNT { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
    }
}
