/*
 * One status-log entry for a collection: status text, user id, approval remark and creation audit,
 * tied to its COLLECTION_HDR through COLLECTIONID.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class COLLECTION_STATUSLOG
    {
        public int COLLECTIONLOGID { get; set; }
        public int COLLECTIONID { get; set; }
        public string STATUS { get; set; }
        /// <summary>
        /// Non-nullable; an unset value is 0.
        /// </summary>
        public int USER_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string APPROVALREMARK { get; set; }
    
        public virtual COLLECTION_HDR COLLECTION_HDR { get; set; }
    }
}
