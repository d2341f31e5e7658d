/*
 * Records a price support amount for a part over a date range, with an active flag and creation
 * fields; every field except ID is nullable.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class PART_PRICESUPPORT_LOG
    {
        public int ID { get; set; }
        public Nullable<int> PART_ID { get; set; }
        public Nullable<System.DateTime> FROM_DATE { get; set; }
        public Nullable<System.DateTime> TO_DATE { get; set; }
        public Nullable<decimal> PRICE_SUPORT { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
