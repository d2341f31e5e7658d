/*
 * One part line of an item group, keyed by its first property ITEMGRPDTL_ID. EF links it to
 * ITEM_GROUP_HDR by convention, because ITEMGRPHDR_ID matches the header's key name and cannot be
 * null.
 */
namespace DataAccess.Model
{
    using System;
    
    public class ITEM_GROUP_DTL
    {
        public int ITEMGRPDTL_ID { get; set; }
        public int ITEMGRPHDR_ID { get; set; }
        public int PART_ID { get; set; }
        public Nullable<int> MIN_QTY { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    
        public virtual ITEM_GROUP_HDR ITEM_GROUP_HDR { get; set; }
    }
}
