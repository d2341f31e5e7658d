/*
 * Holds one PO_CART row: a PARTID and QUANTITY tied to a user, a customer and a customer type,
 * with a STATUS code and audit fields. It also has navigation properties to ADM_USER,
 * CM_PROSPECT_TYPE and PA_PART.
 */
using System;

namespace DataAccess.Model
{
    public partial class PO_CART
    {
        public int CART_ID { get; set; }
        public Nullable<int> PARTID { get; set; }
        public Nullable<decimal> QUANTITY { get; set; }
        public Nullable<int> USERID { get; set; }
        public Nullable<int> CUSTOMERID { get; set; }
        public Nullable<int> CUSTOMERTYPEID { get; set; }
        /// <summary>
        /// STATUS accepts any int or null, and this class gives no meaning or range to its values.
        /// </summary>
        public Nullable<int> STATUS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual CM_PROSPECT_TYPE CM_PROSPECT_TYPE { get; set; }
        public virtual PA_PART PA_PART { get; set; }
    }
}
