/*
 * Holds one segment with code, name, description, active flag and audit dates, plus an optional
 * MAINSEGMENTID that can be left null; CREATEDDATE is required.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SegmentMaster
    {
        public int SEGMENT_ID { get; set; }
        public string SEGMENTCODE { get; set; }
        public string SEGMENTNAME { get; set; }
        public string SEGMENTDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> MAINSEGMENTID { get; set; }
    }
}
