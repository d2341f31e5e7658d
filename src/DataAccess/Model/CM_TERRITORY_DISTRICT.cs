/*
 * Pairs a district id with a territory id; both are nullable and no navigation properties are
 * declared.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_TERRITORY_DISTRICT
    {
        public int TERRITORY_DISTRICT_ID { get; set; }
        public Nullable<int> DISTRICT_ID { get; set; }
        public Nullable<int> TERRITORY_ID { get; set; }
    }
}
