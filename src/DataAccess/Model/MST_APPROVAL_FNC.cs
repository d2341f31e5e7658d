/*
 * Approval function row, keyed by FNC_ID, with no navigation properties and no mapped
 * relationships.
 */
namespace DataAccess.Model
{
    using System;
    
    public class MST_APPROVAL_FNC
    {
        public int FNC_ID { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
