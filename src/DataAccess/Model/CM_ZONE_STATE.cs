/*
 * Pairs a zone id with a state id, both nullable, with no navigation properties.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_ZONE_STATE
    {
        public int ZONE_STATE_ID { get; set; }
        public Nullable<int> ZONE_ID { get; set; }
        public Nullable<int> STATE_ID { get; set; }
    }
}
