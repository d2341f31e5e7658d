/*
 * Holds one cart entry: a part and quantity for a user and customer, a status and audit fields. It
 * also carries fields for the PO header and line, from and to IDs, a price and part names.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PoCartMaster
    {
        public int CART_ID { get; set; }
        public Nullable<int> PARTID { get; set; }
        /// <summary>
        /// A nullable decimal, so fractional or unset quantities can be held.
        /// </summary>
        public Nullable<decimal> QUANTITY { get; set; }
        public Nullable<int> USERID { get; set; }
        public Nullable<int> CUSTOMERID { get; set; }
        public Nullable<int> CUSTOMERTYPEID { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// The lower-case properties are plain nullable values or strings like the rest; none is
        /// filled in by this class.
        /// </summary>
        public Nullable<int> fromId { get; set; }
        public Nullable<int> poHdrId { get; set; }
        public Nullable<decimal> mrp { get; set; }
        public Nullable<int> toId { get; set; }
        public string partName { get; set; }
        public Nullable<int> poDtlId { get; set; }
        public string partFullName { get; set; }
    }
}
