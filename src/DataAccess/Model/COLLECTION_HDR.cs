/*
 * Represents a collection entry carrying dealer and employee ids, payment mode, deposit type, bank
 * and slip references, collection date and amount, status, approval remark, an attached document
 * and SAP fields. It owns COLLECTION_DTL lines and COLLECTION_STATUSLOG entries, which the
 * constructor starts as empty HashSets, and points at a plant through PLANTID and CM_PLANT, whose
 * type keeps a COLLECTION_HDR collection.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class COLLECTION_HDR
    {
        public COLLECTION_HDR()
        {
            this.COLLECTION_DTL = new HashSet<COLLECTION_DTL>();
            this.COLLECTION_STATUSLOG = new HashSet<COLLECTION_STATUSLOG>();
        }
    
        public int COLLECTIONID { get; set; }
        public string COLLECTIONCODE { get; set; }
        public Nullable<int> DEALERID { get; set; }
        public Nullable<int> EMPID { get; set; }
        public Nullable<int> PAYMENTMODEID { get; set; }
        public Nullable<int> DEPOSITTYPEID { get; set; }
        public string BANKNAME { get; set; }
        public string C_REFDOCNO { get; set; }
        public Nullable<System.DateTime> C_REFDOCDATE { get; set; }
        public string SLIPNO { get; set; }
        public Nullable<System.DateTime> SLIPDATE { get; set; }
        public Nullable<System.DateTime> COLLECTIONDATE { get; set; }
        public Nullable<decimal> COLLECTIONAMOUNT { get; set; }
        /// <summary>
        /// Nullable int status; this class defines no meanings for its values, and
        /// COLLECTION_STATUSLOG records status as a string instead.
        /// </summary>
        public Nullable<int> COLLECTIONSTATUS { get; set; }
        public string REMARKS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string APPROVALREMARK { get; set; }
        public string DOCUMENTNAME { get; set; }
        public string DOCUMENTPATH { get; set; }
        public Nullable<int> SAP_STATUS { get; set; }
        public Nullable<System.DateTime> SAP_ORDER_DATE { get; set; }
        public string SAP_DOC_NOTE { get; set; }
        public Nullable<int> PLANTID { get; set; }
    
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual ICollection<COLLECTION_DTL> COLLECTION_DTL { get; set; }
        /// <summary>
        /// COLLECTION_HDR1 and COLLECTION_HDR2 are two separate references to COLLECTION_HDR rows,
        /// distinct from each other and from this row's own fields.
        /// </summary>
        public virtual COLLECTION_HDR COLLECTION_HDR1 { get; set; }
        public virtual COLLECTION_HDR COLLECTION_HDR2 { get; set; }
        public virtual ICollection<COLLECTION_STATUSLOG> COLLECTION_STATUSLOG { get; set; }
    }
}
