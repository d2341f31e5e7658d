/*
 * Holds one invoice line with two parallel sets of fields. In the upper-case set every value,
 * including dates, amounts and quantities, is a string. In the mixed-case set the same kinds of
 * data are typed as nullable DateTime, decimal or int. Nothing in the class copies or converts
 * between the two sets, so setting one field leaves its counterpart unchanged, and code must read
 * whichever set it filled.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAPInvoiceDetailMaster
    {
        public int ID { get; set; }
        public string CUSTOMERNUMBER { get; set; }
        public string CUSTOMERNAME { get; set; }
        public string INVOICENUMBER { get; set; }
        /// <summary>
        /// The date is text and no format is enforced, so turning it into a DateTime is up to the
        /// caller.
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
        /// Quantities and money in the upper-case block are strings, so they can't be summed or
        /// compared as numbers until parsed; empty or malformed text would fail to parse.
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
        /// Apart from ID, SYCDATE is the only non-string member before the mixed-case block.
        /// </summary>
        public Nullable<System.DateTime> SYCDATE { get; set; }
        public string ISSYNC { get; set; }
        public string BILLINGTYPE { get; set; }
        public string MaterialNumber { get; set; }
        public string MaterialDescription { get; set; }
        public string HSNCode { get; set; }
        public Nullable<decimal> TotalQuantity { get; set; }
        public Nullable<decimal> UnitPrice { get; set; }
        public Nullable<decimal> BasicValue { get; set; }
        public Nullable<decimal> Discount { get; set; }
        /// <summary>
        /// Insurance stays a string in the typed block, unlike Discount and the other amounts above
        /// it.
        /// </summary>
        public string Insurance { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNumber { get; set; }
        public Nullable<System.DateTime> InvoiceDate { get; set; }
        public string Particulars { get; set; }
        /// <summary>
        /// Debit and Credit are strings in the typed block too, so totals built from them still
        /// need parsing.
        /// </summary>
        public string Debit { get; set; }
        public string Credit { get; set; }
        public Nullable<int> NumberOfDays { get; set; }
        public string LRNumber { get; set; }
        public Nullable<System.DateTime> LRDate { get; set; }
        public string Type { get; set; }
        public string BillAdd { get; set; }
        public string ShipAdd { get; set; }
        public string TransportMode { get; set; }
        public string VehicleNumber { get; set; }
        public string Transport { get; set; }
        public Nullable<System.DateTime> PreparationDate { get; set; }
        public string PreparationTime { get; set; }
        public string EWayBill { get; set; }
        public string PONumber { get; set; }
        public Nullable<System.DateTime> PODate { get; set; }
        public string WebRefNumber { get; set; }
    }
}
