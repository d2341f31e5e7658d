/*
 * Entity Framework entity for one part and quantity under a FOC_SCHEME_HDR at a given REVISIONNO,
 * with virtual references to the scheme and the PA_PART.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_SCHEME_DTL
    {
        public int FOCSCHEMEDTLID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public Nullable<int> PARTID { get; set; }
        public Nullable<int> PARTQTY { get; set; }
        public Nullable<int> REVISIONNO { get; set; }
    
        public virtual FOC_SCHEME_HDR FOC_SCHEME_HDR { get; set; }
        public virtual PA_PART PA_PART { get; set; }
    }
}
