/*
 * Holds a type code, a value, a text and an optional DISPLAYORDER, plus audit fields. Nothing in
 * this class stops two entries from sharing the same value under one type code.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SYS_LOOKUP
    {
        public int LOOKUP_ID { get; set; }
        public string LOOKUPTYPECODE { get; set; }
        public string LOOKUPVAL { get; set; }
        public string LOOKUPTEXT { get; set; }
        public Nullable<int> DISPLAYORDER { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
    }
}
