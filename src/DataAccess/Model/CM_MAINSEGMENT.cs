/*
 * Plain record for a main segment: integer id, code, name, a string ISACTIVE flag and nullable
 * created/modified audit fields. It has no navigation properties, so other records reach it only
 * through MAINSEGMENTID values.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_MAINSEGMENT
    {
        public int MAINSEGMENTID { get; set; }
        public string MAINSEGMENTCODE { get; set; }
        public string MAINSEGMENTNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
