/*
 * Represents a POS bill header: code, reference date, employee, financial year, plant, creator,
 * remarks and an attachment string, plus audit fields. The constructor creates its
 * POS_BILL_APPROVAL and POS_BILL_DTL collections empty. Both child types point back through a
 * POS_BILL_HDR reference, and it references ADM_USER, CM_EMP, CM_PLANT and MST_FINACIALYER.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class POS_BILL_HDR
    {
        public POS_BILL_HDR()
        {
            this.POS_BILL_APPROVAL = new HashSet<POS_BILL_APPROVAL>();
            this.POS_BILL_DTL = new HashSet<POS_BILL_DTL>();
        }
        
        /// <summary>
        /// A plain int, the value POS_BILL_APPROVAL holds in POSBILLHDRID.
        /// </summary>
        public int POSBILLHDRID { get; set; }
        public string POSBILLCODE { get; set; }
        public Nullable<System.DateTime> REFDATE { get; set; }
        public Nullable<int> EMPID { get; set; }
        public Nullable<int> FINANCIALYEARID { get; set; }
        public string REMARKS { get; set; }
        /// <summary>
        /// CREATORID is a nullable int kept apart from the CREATEDBY string; this class does not
        /// sync the two.
        /// </summary>
        public Nullable<int> CREATORID { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        /// <summary>
        /// A plain string with no format checked here.
        /// </summary>
        public string ATTACHMENT { get; set; }
        public Nullable<int> PLANTID { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual CM_EMP CM_EMP { get; set; }
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual MST_FINACIALYER MST_FINACIALYER { get; set; }
        public virtual ICollection<POS_BILL_APPROVAL> POS_BILL_APPROVAL { get; set; }
        public virtual ICollection<POS_BILL_DTL> POS_BILL_DTL { get; set; }
    }
}
