/*
 * Holds a segment's key, SEGMENTNAME, string ISACTIVE flag and stamps as plain properties, with no
 * constructor and no related collections.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class DMS_SEGMENT
    {
        public int DMS_SEGMENT_ID { get; set; }
        public string SEGMENTNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    

    }
}
