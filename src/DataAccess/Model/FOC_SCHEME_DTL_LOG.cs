/*
 * Entity Framework entity copying the FOC_SCHEME_DTL columns, with its own FOCSCHEMEDTLLOGID and a
 * LOGDATE. Here FOCSCHEMEDTLID is required, and there are no navigation references.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_SCHEME_DTL_LOG
    {
        public int FOCSCHEMEDTLLOGID { get; set; }
        public int FOCSCHEMEDTLID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public Nullable<int> PARTID { get; set; }
        public Nullable<int> PARTQTY { get; set; }
        public Nullable<int> REVISIONNO { get; set; }
        public Nullable<System.DateTime> LOGDATE { get; set; }
    }
}
