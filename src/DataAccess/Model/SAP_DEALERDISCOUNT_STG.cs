/*
 * Holds a PRICEGROUP with its DESCRIPTION, DISCOUNTAMOUNT and SEGMENT, linked to other rows only
 * through the nullable SAPDEALERSTGId.
 */
using System;

namespace DataAccess.Model
{
    public partial class SAP_DEALERDISCOUNT_STG
    {
        public int Id { get; set; }
        public Nullable<int> SAPDEALERSTGId { get; set; }
        public string PRICEGROUP { get; set; }
        public string DESCRIPTION { get; set; }
        public Nullable<decimal> DISCOUNTAMOUNT { get; set; }
        public string SEGMENT { get; set; }
    }
}
