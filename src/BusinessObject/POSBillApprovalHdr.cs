/*
 * Records one approval decision on a POS bill, with who approved it and when, the status and
 * amount, remarks and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class POSBillApprovalHdr
    {
        public int POSBILLAPPROVALID { get; set; }
        public int POSBILLHDRID { get; set; }
        public int ACCOUNTID { get; set; }
        public int APPROVEDBYID { get; set; }
        /// <summary>
        /// Non-nullable, so an unset approval date reads DateTime.MinValue.
        /// </summary>
        public System.DateTime APPROVEDDATE { get; set; }
        /// <summary>
        /// An int with no meaning fixed in this class; POSBillDTLStatus below is a separate
        /// nullable int.
        /// </summary>
        public int APPROVEDSTATUS { get; set; }
        public decimal APPROVEDAMOUNT { get; set; }
        public string REMARKS { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<int> POSBillDTLStatus { get; set; }
    }
}
