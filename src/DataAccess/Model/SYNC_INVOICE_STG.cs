/*
 * Holds one staging row of invoice data. Only ID and SYCDATE are typed; every other value is kept
 * as a string, including dates, amounts, quantities and taxes. Nothing here parses or checks
 * formats, so any conversion has to happen outside this class.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SYNC_INVOICE_STG
    {
        public int ID { get; set; }
        public string CUSTOMERNUMBER { get; set; }
        public string CUSTOMERNAME { get; set; }
        public string INVOICENUMBER { get; set; }
        /// <summary>
        /// INVOICEDATE, like LRDATE, PREPARATIONDATE and PODATE below, is a string, so a value in
        /// any date format passes through unchecked.
        /// </summary>
        public string INVOICEDATE { get; set; }
        public string PARTICULARS { get; set; }
        public string DEBIT { get; set; }
        public string CREDIT { get; set; }
        public string NUMBEROFDAYS { get; set; }
        public string LRNUMBER { get; set; }
        public string LRDATE { get; set; }
        public string TYPE { get; set; }
        public string BILLADD { get; set; }
        public string SHIPADD { get; set; }
        public string TRANSPORTMODE { get; set; }
        public string VEHICLENUMBER { get; set; }
        public string TRANSPORT { get; set; }
        public string PREPARATIONDATE { get; set; }
        public string PREPARATIONTIME { get; set; }
        public string EWAYBILL { get; set; }
        public string PONUMBER { get; set; }
        public string PODATE { get; set; }
        public string WEBREFNUMBER { get; set; }
        public string MATERIALNUMBER { get; set; }
        public string MATERIALDESCRIPTION { get; set; }
        public string HSNCODE { get; set; }
        /// <summary>
        /// TOTALQUANTITY, UNITPRICE, BASICVALUE, DISCOUNT, INSURANCE, IGST, CGST and SGST are all
        /// strings, so any arithmetic on them needs parsing first.
        /// </summary>
        public string TOTALQUANTITY { get; set; }
        public string UNITPRICE { get; set; }
        public string BASICVALUE { get; set; }
        public string DISCOUNT { get; set; }
        public string INSURANCE { get; set; }
        public string IGST { get; set; }
        public string CGST { get; set; }
        public string SGST { get; set; }
        /// <summary>
        /// SYCDATE is the one typed date in the row. ISSYNC beside it is a string flag, so this
        /// class does not fix the values it may hold.
        /// </summary>
        public Nullable<System.DateTime> SYCDATE { get; set; }
        public string ISSYNC { get; set; }
        public string BILLINGTYPE { get; set; }
    }
}
