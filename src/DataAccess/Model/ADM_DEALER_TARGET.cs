/*
 * Holds a dealer's target for one year and month, with a per-category breakdown in
 * ADM_DEALER_CAT_TARGET; the constructor sets that collection to an empty HashSet so category rows
 * can be added at once.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class ADM_DEALER_TARGET
    {
        public ADM_DEALER_TARGET()
        {
            this.ADM_DEALER_CAT_TARGET = new HashSet<ADM_DEALER_CAT_TARGET>();
        }
    
        public int DEALERTARTGETID { get; set; }
        public Nullable<int> DEALERID { get; set; }
        public Nullable<int> YEAR { get; set; }
        /// <summary>
        /// MONTH is a string and YEAR a nullable int, so comparing MONTH values follows text order,
        /// not calendar order.
        /// </summary>
        public string MONTH { get; set; }
        public Nullable<decimal> MONTHLYTARGET { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// This second monthly target field sits beside MONTHLYTARGET; the class keeps no relation
        /// between the two.
        /// </summary>
        public Nullable<decimal> SAP_MONTHLYTARGET { get; set; }
    
        public virtual ADM_DEALER ADM_DEALER { get; set; }
        public virtual ICollection<ADM_DEALER_CAT_TARGET> ADM_DEALER_CAT_TARGET { get; set; }
    }
}
