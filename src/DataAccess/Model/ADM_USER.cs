/*
 * Holds a login account: links to a dealer, an employee and a user type, its code, password text,
 * string flags for logged-in, active, admin and blocked states, reset-token fields, and
 * collections of roles, menus, past passwords, scheme log entries, carts and bill records. The
 * constructor gives each of its eleven collections an empty HashSet, so related rows can be added
 * or enumerated on a new user without null checks. The single references ADM_USER1, ADM_USER2 and
 * ADM_USER_TYPE start null.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class ADM_USER
    {
        public ADM_USER()
        {
            this.ADM_USER_ROLE = new HashSet<ADM_USER_ROLE>();
            this.ADM_USER_MENU = new HashSet<ADM_USER_MENU>();
            this.ADM_USER_MENU1 = new HashSet<ADM_USER_MENU>();
            this.ADM_USER_PASSWORD = new HashSet<ADM_USER_PASSWORD>();
            this.ADM_USER_ROLE1 = new HashSet<ADM_USER_ROLE>();
            this.ADM_USER_ROLE2 = new HashSet<ADM_USER_ROLE>();
            this.FOC_SCHEME_STATUSLOG = new HashSet<FOC_SCHEME_STATUSLOG>();
            this.PO_CART = new HashSet<PO_CART>();
            this.POS_BILL_APPROVAL = new HashSet<POS_BILL_APPROVAL>();
            this.POS_BILL_DTL = new HashSet<POS_BILL_DTL>();
            this.POS_BILL_HDR = new HashSet<POS_BILL_HDR>();
        }
    
        /// <summary>
        /// USER_ID is the only non-nullable key and reads 0 on a new user; DEALER_ID and EMP_ID are
        /// both nullable, and nothing here requires exactly one of them to be set.
        /// </summary>
        public int USER_ID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public Nullable<int> EMP_ID { get; set; }
        public Nullable<int> USERTYPE_ID { get; set; }
        public string USERCODE { get; set; }
        public string PASSWORD { get; set; }
        /// <summary>
        /// The state flags are strings, so tests must match the stored text exactly; no value here
        /// is parsed or validated.
        /// </summary>
        public string ISUSERLOGGEDIN { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public string IsAdmin { get; set; }
        /// <summary>
        /// The reset token and its expiry are stored independently; nothing in this class compares
        /// the expiry to the current time.
        /// </summary>
        public string PASSWORDRESETTOKEN { get; set; }
        public Nullable<System.DateTime> PASSWORDRESETEXPIRTION { get; set; }
        /// <summary>
        /// ROLEID is a single nullable role key, separate from the ADM_USER_ROLE collections; this
        /// class does not keep the two in step.
        /// </summary>
        public Nullable<int> ROLEID { get; set; }
        public string ISBLOCK { get; set; }
        public string BLOCKREASON { get; set; }
    
        /// <summary>
        /// Two references to other ADM_USER rows; this class does not declare which keys fill them.
        /// </summary>
        public virtual ADM_USER ADM_USER1 { get; set; }
        public virtual ADM_USER ADM_USER2 { get; set; }
        public virtual ICollection<ADM_USER_ROLE> ADM_USER_ROLE { get; set; }
        public virtual ICollection<ADM_USER_MENU> ADM_USER_MENU { get; set; }
        public virtual ICollection<ADM_USER_MENU> ADM_USER_MENU1 { get; set; }
        public virtual ICollection<ADM_USER_PASSWORD> ADM_USER_PASSWORD { get; set; }
        public virtual ICollection<ADM_USER_ROLE> ADM_USER_ROLE1 { get; set; }
        public virtual ICollection<ADM_USER_ROLE> ADM_USER_ROLE2 { get; set; }
        public virtual ICollection<FOC_SCHEME_STATUSLOG> FOC_SCHEME_STATUSLOG { get; set; }
        public virtual ADM_USER_TYPE ADM_USER_TYPE { get; set; }
        public virtual ICollection<PO_CART> PO_CART { get; set; }
        public virtual ICollection<POS_BILL_APPROVAL> POS_BILL_APPROVAL { get; set; }
        public virtual ICollection<POS_BILL_DTL> POS_BILL_DTL { get; set; }
        public virtual ICollection<POS_BILL_HDR> POS_BILL_HDR { get; set; }
    }
}
