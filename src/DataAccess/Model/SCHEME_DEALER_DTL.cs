/*
 * Links one scheme to one dealer. SCHEME_ID and DEALERID hold the keys, and the two virtual
 * properties hold the matching header and dealer objects. Unlike the header, its CREATEDON may be
 * null.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SCHEME_DEALER_DTL
    {
        public int SCHEME_DLR_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int DEALERID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    
        public virtual ADM_DEALER ADM_DEALER { get; set; }
        public virtual SCHEME_HDR SCHEME_HDR { get; set; }
    }
}
