/*
 * Holds one allocation record per customer and material, with quantities and prices as nullable
 * decimals and with codes and the posting date as strings. Sales order, delivery and DIN numbers
 * repeat in fixed numbered slots one to five rather than in a collection, so a record carries at
 * most five of each and unused slots stay null. Totals such as TotalValue, TotalSOQty and
 * PendingSOQty are stored values, not computed from the slots, so code that changes slot
 * quantities must update the totals itself.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAP_DAInfoMaster
    {
        public int ID { get; set; }
        public string CustomerNumber { get; set; }
        public string MaterialNumber { get; set; }
        /// <summary>
        /// PostingDate is text, unlike SyncDate, so date comparisons need parsing first.
        /// </summary>
        public string PostingDate { get; set; }
        public string Plant { get; set; }
        public string DinNumber { get; set; }
        public string Region { get; set; }
        public string TranspotZone { get; set; }
        public string CustomerName { get; set; }
        public string OldMateriaNumber { get; set; }
        public Nullable<decimal> StandardPacking { get; set; }
        public Nullable<decimal> AllocQuantity { get; set; }
        public string SalesUnit { get; set; }
        public Nullable<decimal> DealerPrice { get; set; }
        public Nullable<decimal> TotalValue { get; set; }
        public string Cat1 { get; set; }
        public string Cat2 { get; set; }
        public string Cat3 { get; set; }
        public string Cat4 { get; set; }
        /// <summary>
        /// Slot 1 of five; each slot pairs an order number and a delivery number with a quantity
        /// for each, and fields with the same suffix belong together.
        /// </summary>
        public string SoNumber1 { get; set; }
        public string DeliveryNumber1 { get; set; }
        public Nullable<decimal> AllocQtySO1 { get; set; }
        public Nullable<decimal> AllocQtyDL1 { get; set; }
        public string SoNumber2 { get; set; }
        public string DeliveryNumber2 { get; set; }
        public Nullable<decimal> AllocQtySO2 { get; set; }
        public Nullable<decimal> AllocQtyDL2 { get; set; }
        public string SoNumber3 { get; set; }
        public string DeliveryNumber3 { get; set; }
        public Nullable<decimal> AllocQtySO3 { get; set; }
        public Nullable<decimal> AllocQtyDL3 { get; set; }
        public string SoNumber4 { get; set; }
        public string DeliveryNumber4 { get; set; }
        public Nullable<decimal> AllocQtySO4 { get; set; }
        public Nullable<decimal> AllocQtyDL4 { get; set; }
        public string SoNumber5 { get; set; }
        public string DeliveryNumber5 { get; set; }
        public Nullable<decimal> AllocQtySO5 { get; set; }
        public Nullable<decimal> AllocQtyDL5 { get; set; }
        /// <summary>
        /// Stored on its own; nothing here sums AllocQtySO1 through AllocQtySO5 into it, and with
        /// nullable addition a single null slot would make a plain sum null.
        /// </summary>
        public Nullable<decimal> TotalSOQty { get; set; }
        public Nullable<decimal> PendingSOQty { get; set; }
        public Nullable<decimal> DinNetQty { get; set; }
        public Nullable<decimal> DinPendingQty { get; set; }
        public string OrderCanceled { get; set; }
        public string VendorNumber { get; set; }
        public string VendorName { get; set; }
        public string City { get; set; }
        public string DinStatus { get; set; }
        public string CustomerClassification { get; set; }
        public string InvoiceNumber { get; set; }
        public string ShippingAddress { get; set; }
        /// <summary>
        /// A second set of five numbered slots, where DinNumberN pairs with DinQuantityN below.
        /// </summary>
        public string DinNumber1 { get; set; }
        public string DinNumber2 { get; set; }
        public string DinNumber3 { get; set; }
        public string DinNumber4 { get; set; }
        public string DinNumber5 { get; set; }
        public string SchemeNumber { get; set; }
        public Nullable<decimal> DinQuantity1 { get; set; }
        public Nullable<decimal> DinQuantity2 { get; set; }
        public Nullable<decimal> DinQuantity3 { get; set; }
        public Nullable<decimal> DinQuantity4 { get; set; }
        public Nullable<decimal> DinQuantity5 { get; set; }
        public Nullable<decimal> ConditionValue1 { get; set; }
        public Nullable<decimal> ConditionValue2 { get; set; }
        /// <summary>
        /// The scheme percentage and the rupee amount are separate stored values; neither is
        /// derived from the other here.
        /// </summary>
        public Nullable<decimal> SchemePercentage { get; set; }
        public Nullable<decimal> SchemeRupees { get; set; }
        public Nullable<System.DateTime> SyncDate { get; set; }
        public string Remarks { get; set; }
    }
}
