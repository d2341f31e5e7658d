/*
 * Heads a travel expense with a code, a date range, a status, a total amount, an approval level
 * and an optional plant, which is also exposed as a CM_PLANT object.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class TRAVEL_EXP_HDR
    {
        public int TRVLEXPID { get; set; }
        public string TRAVELEXPCODE { get; set; }
        public Nullable<System.DateTime> FROMDATE { get; set; }
        public Nullable<System.DateTime> TODATE { get; set; }
        public Nullable<int> CREATEDID { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// The total is a stored value. Nothing in this class recomputes it from the rows that
        /// share its TRVLEXPID.
        /// </summary>
        public Nullable<decimal> TOTAL_AMOUNT { get; set; }
        public Nullable<int> USER_ID { get; set; }
        public Nullable<int> APPROVALLEVEL { get; set; }
        public Nullable<int> PLANTID { get; set; }
    
        public virtual CM_PLANT CM_PLANT { get; set; }
    }
}
