/*
 * Holds one rejected part line of a claim: identifiers, part text, the reason, and nullable
 * quantities, rate and value, with no logic or computed totals linking them.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAPRejectionOrderDetailMaster
    {
        public string CLAIMNO { get; set; }
        public int CLAIMDTLID { get; set; }
        public int PART_ID { get; set; }
        public string PARTNUMBER { get; set; }
        public string PARTDESCRIPTION { get; set; }
        public string CLAIMREASONNAME { get; set; }
        public Nullable<decimal> REJECTEDQTY { get; set; }
        public Nullable<decimal> RCVREJECTEDQTY { get; set; }
        public Nullable<decimal> ITEMRATE { get; set; }
        public Nullable<decimal> ITEMVALUERECIVED { get; set; }
    }
}
