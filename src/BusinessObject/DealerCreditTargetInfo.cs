/*
 * Carries a dealer's credit limit and target figures, each split into total, utilized and balance.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DealerCreditTargetInfo
    {
        public int DEALER_ID { get; set; }
        public Nullable<decimal> TOTALCREDITLIMIT { get; set; }
        public Nullable<decimal> UTILIZECREDITLIMIT { get; set; }
        /// <summary>
        /// Balances are stored as assigned and are not computed as total minus utilized.
        /// </summary>
        public Nullable<decimal> BALANCECREDITLIMIT { get; set; }
        public Nullable<decimal> TOTALTARGET { get; set; }
        public Nullable<decimal> UTILIZETARGET { get; set; }
        public Nullable<decimal> BALANCETARGET { get; set; }
    }
}
