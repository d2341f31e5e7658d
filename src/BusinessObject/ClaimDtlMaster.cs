/*
 * Holds one claim line for a part: claimed quantities, received quantities, reasons, rate and
 * values. No totals are computed here, so TOTALQTY, RCVTOTALQTY, TOTALDIFFQTY and both item values
 * keep whatever was assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ClaimDtlMaster
    {
        public int CLAIMDTLID { get; set; }
        public int CLAIMID { get; set; }
        public int PART_ID { get; set; }
        /// <summary>
        /// CLAIMREASONID is a required int, while ACTCLAIMREASONID is nullable and may stay null.
        /// </summary>
        public int CLAIMREASONID { get; set; }
        public Nullable<decimal> REJECTEDQTY { get; set; }
        public Nullable<decimal> FRESHQTY { get; set; }
        public Nullable<decimal> TOTALQTY { get; set; }
        public Nullable<decimal> FOCQTY { get; set; }
        public Nullable<decimal> RCVREJECTEDQTY { get; set; }
        public Nullable<decimal> RCVFRESHQTY { get; set; }
        public Nullable<decimal> RCVFOCQTY { get; set; }
        public Nullable<decimal> RCVTOTALQTY { get; set; }
        public Nullable<decimal> TOTALDIFFQTY { get; set; }
        public Nullable<int> ACTCLAIMREASONID { get; set; }
        /// <summary>
        /// ITEMRATE is a nullable decimal, so multiplying it by a quantity gives null when either
        /// value is null.
        /// </summary>
        public Nullable<decimal> ITEMRATE { get; set; }
        public Nullable<decimal> ITEMVALUECLAIM { get; set; }
        public Nullable<decimal> ITEMVALUERECIVED { get; set; }
        public string REMARKS { get; set; }
    }
}
