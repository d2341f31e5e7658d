namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CLAIM_HDR
    {
        public CLAIM_HDR()
        {
            this.CLAIM_DTL = new HashSet<CLAIM_DTL>();
        }
    
        public int CLAIMID { get; set; }
        public string CLAIMNO { get; set; }
        public Nullable<System.DateTime> CLAIMDATE { get; set; }
        public Nullable<int> DEALERID { get; set; }
        public Nullable<int> PROSPECTTYPE_ID { get; set; }
        public Nullable<int> PROSPECTID { get; set; }
        public Nullable<int> CLAIMSTATUSID { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string REMARKS { get; set; }
        public string MAIL_ATTACHMENT { get; set; }
        public Nullable<int> SAP_STATUS { get; set; }
        public string SAP_DOC_NOTE { get; set; }
        public Nullable<System.DateTime> SAP_ORDER_DATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ADM_DEALER ADM_DEALER { get; set; }
        public virtual ICollection<CLAIM_DTL> CLAIM_DTL { get; set; }
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual CM_PROSPECT_TYPE CM_PROSPECT_TYPE { get; set; }
        public virtual PROSPECT_HDR PROSPECT_HDR { get; set; }
    }
}
