/*
 * Holds one PO_DTL row of a PO_HDR: a part, its quantity, MRP, rate and discount figures, billed
 * quantity and a DISPLAYORDER value.
 */
using System;

namespace DataAccess.Model
{
    public partial class PO_DTL
    {
        public int PO_DTL_ID { get; set; }
        public Nullable<int> PO_HDR_ID { get; set; }
        /// <summary>
        /// SR_NO is a string, so sorting by it compares text: "10" comes before "2".
        /// </summary>
        public string SR_NO { get; set; }
        public Nullable<int> PART_ID { get; set; }
        public Nullable<decimal> PART_QTY { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public string REMARKS { get; set; }
        public Nullable<decimal> BILLED_QTY { get; set; }
        /// <summary>
        /// The discount, rate and total fields are each stored separately, and nothing here checks
        /// that TOTALAMOUNT, NETITEMVALUE or NETORDERVALUE agree with the quantity, RATE and
        /// discounts.
        /// </summary>
        public Nullable<decimal> DISCOUNT { get; set; }
        public Nullable<decimal> RATE { get; set; }
        public Nullable<decimal> TOTALAMOUNT { get; set; }
        public Nullable<decimal> SCHEMEDISCOUNT { get; set; }
        public Nullable<decimal> NETITEMVALUE { get; set; }
        public Nullable<decimal> NETORDERVALUE { get; set; }
        public Nullable<decimal> T_DISCOUNT { get; set; }
        public Nullable<decimal> DLRDISCOUNTPER { get; set; }
        public Nullable<int> DISPLAYORDER { get; set; }
    
        public virtual PA_PART PA_PART { get; set; }
        public virtual PO_HDR PO_HDR { get; set; }
    }
}
