/*
 * Header row of an item group, keyed by ITEMGRPHDR_ID as its first property, with its part lines
 * in ITEM_GROUP_DTL. The constructor starts that collection empty so lines can be added before
 * saving. PLANTID has no navigation property, so the model holds no plant relationship.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public class ITEM_GROUP_HDR
    {
        public ITEM_GROUP_HDR()
        {
            this.ITEM_GROUP_DTL = new HashSet<ITEM_GROUP_DTL>();
        }
    
        public int ITEMGRPHDR_ID { get; set; }
        public string ITEMGRPCODE { get; set; }
        public string ITEMGRPNAME { get; set; }
        public string ITEMGRPDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public Nullable<int> PLANTID { get; set; }
    
        public virtual ICollection<ITEM_GROUP_DTL> ITEM_GROUP_DTL { get; set; }
    }
}
