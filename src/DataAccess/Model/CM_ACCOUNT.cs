/*
 * Describes an account by ACCOUNTID, name, a string ISACTIVE flag and stamps, with three
 * collections of related POS_BILL_APPROVAL, POS_BILL_DTL and POS_DTL rows.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_ACCOUNT
    {
        /// <summary>
        /// The three collections start as empty HashSets, so code can add to them on a new account
        /// without null checks.
        /// </summary>
        public CM_ACCOUNT()
        {
            this.POS_BILL_APPROVAL = new HashSet<POS_BILL_APPROVAL>();
            this.POS_BILL_DTL = new HashSet<POS_BILL_DTL>();
            this.POS_DTL = new HashSet<POS_DTL>();
        }
    
        public int ACCOUNTID { get; set; }
        public string ACCOUNTNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<POS_BILL_APPROVAL> POS_BILL_APPROVAL { get; set; }
        public virtual ICollection<POS_BILL_DTL> POS_BILL_DTL { get; set; }
        public virtual ICollection<POS_DTL> POS_DTL { get; set; }
    }
}
