/*
 * Holds one POS_DTL row, with a MONTH, AMOUNT, ACCOUNTID and REMARKS, plus navigation properties
 * to its POS_HDR and CM_ACCOUNT.
 */
using System;

namespace DataAccess.Model
{
    public partial class POS_DTL
    {
        public int POSDTLID { get; set; }
        public Nullable<int> POS_ID { get; set; }
        public Nullable<int> MONTH { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
        public string REMARKS { get; set; }
    
        public virtual CM_ACCOUNT CM_ACCOUNT { get; set; }
        public virtual POS_HDR POS_HDR { get; set; }
    }
}
