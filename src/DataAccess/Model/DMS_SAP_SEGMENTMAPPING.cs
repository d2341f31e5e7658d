/*
 * Entity Framework entity pairing a DMSSEGMENT_ID with a SEGMENT_ID; both are optional and neither
 * has a navigation property.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class DMS_SAP_SEGMENTMAPPING
    {
        public int DMS_SAP_SEGMENTID { get; set; }
        public Nullable<int> DMSSEGMENT_ID { get; set; }
        public Nullable<int> SEGMENT_ID { get; set; }
    }
}
