/*
 * Holds one line of an invoice, with the part, quantity, pricing, tax amounts and audit fields,
 * tied to its header through INVOICE_ID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Invoice_DTLMaster
    {
        public int INVOICEDTL_ID { get; set; }
        /// <summary>
        /// Non-nullable, so every line object carries a header ID, which reads 0 until set.
        /// </summary>
        public int INVOICE_ID { get; set; }
        public string SAPPONUMBER { get; set; }
        public Nullable<System.DateTime> PODATE { get; set; }
        public string PONUMBER { get; set; }
        /// <summary>
        /// The part is held both as the nullable PARTID and as number and description text fields.
        /// </summary>
        public Nullable<int> PARTID { get; set; }
        public string PARTNUMBER { get; set; }
        public string PARTDESC { get; set; }
        public string SAPPARTNUMBER { get; set; }
        public string HSNCODE { get; set; }
        public Nullable<int> TOTALQUANTITY { get; set; }
        public Nullable<decimal> UNITPRICE { get; set; }
        /// <summary>
        /// Nothing here derives BASICVALUE from TOTALQUANTITY times UNITPRICE; each amount is
        /// stored as it is given.
        /// </summary>
        public Nullable<decimal> BASICVALUE { get; set; }
        public Nullable<decimal> DISCOUNT { get; set; }
        public Nullable<decimal> INSURANCE { get; set; }
        /// <summary>
        /// Three separate tax amounts, each nullable, so a line may leave some of them null.
        /// </summary>
        public Nullable<decimal> IGST { get; set; }
        public Nullable<decimal> CGST { get; set; }
        public Nullable<decimal> SGST { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
    }
}
