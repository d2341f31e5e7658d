/*
 * Describes a dealer record: identifying codes, lookup keys held as nullable ints, contact and tax
 * details, credit-limit and target figures, and navigation properties to related employees,
 * categories and segments and to the dealer's targets, addresses, claims, invoices, scheme and
 * complaint rows. The constructor gives every collection navigation an empty HashSet, so code can
 * add or enumerate related rows on a fresh instance without null checks. Single-object navigations
 * start null. All members are plain auto-properties; no code here computes or checks any value.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class ADM_DEALER
    {
        /// <summary>
        /// Each set uses its element type's equality, which for a class that does not override
        /// Equals is reference identity, so adding the same instance twice stores it once;
        /// assigning a new collection later replaces the set made here.
        /// </summary>
        public ADM_DEALER()
        {
            this.ADM_DEALER_TARGET = new HashSet<ADM_DEALER_TARGET>();
            this.ADM_DEALER_ADDRESS = new HashSet<ADM_DEALER_ADDRESS>();
            this.ADM_DEALER_PRODUCTCATEGORY = new HashSet<ADM_DEALER_PRODUCTCATEGORY>();
            this.CLAIM_HDR = new HashSet<CLAIM_HDR>();
            this.FOC_DEALER_MAPPING = new HashSet<FOC_DEALER_MAPPING>();
            this.INVOICE_HDR = new HashSet<INVOICE_HDR>();
            this.SCHEME_DEALER_DTL = new HashSet<SCHEME_DEALER_DTL>();
            this.COMPLAINT_HDR = new HashSet<COMPLAINT_HDR>();
        }
    
        /// <summary>
        /// DEALER_ID is a plain int, so an unsaved dealer reads 0 until assigned; the ID fields
        /// below are nullable and read HasValue false when unset.
        /// </summary>
        public int DEALER_ID { get; set; }
        public string DEALERCODE { get; set; }
        public string DEALERNAME { get; set; }
        public Nullable<int> PLANT_ID { get; set; }
        public string RELATIONPARTY { get; set; }
        public string RELATIONPARTYCODE { get; set; }
        public Nullable<int> UNLOADINGPOINT_ID { get; set; }
        public Nullable<int> SEGMENT_ID { get; set; }
        public Nullable<int> PRODUCTDIVISION_ID { get; set; }
        public Nullable<int> DEALERCATEGORY_ID { get; set; }
        public string PAYTERMS { get; set; }
        public string GST_NO { get; set; }
        public string PAN_NO { get; set; }
        public string TGT { get; set; }
        public string TPT { get; set; }
        public string FREIGHTPER_C_B_ { get; set; }
        public string FREIGHTTO_PAY_PAID_ { get; set; }
        public Nullable<decimal> INS_ { get; set; }
        public string CONTACTPERSON1 { get; set; }
        public string DEALERMOBILENO1 { get; set; }
        public string CONTACTPERSON2 { get; set; }
        public string DEALERMOBILENO2 { get; set; }
        public Nullable<decimal> DEALERPHONENO { get; set; }
        public string DEALEREMAIL_ID { get; set; }
        public string FAXNO { get; set; }
        public Nullable<int> SALESPERSON_ID { get; set; }
        public Nullable<int> BRANCHHEAD_ID { get; set; }
        public Nullable<int> REGIONALHEAD_ID { get; set; }
        /// <summary>
        /// ISACTIVE is a string, not a bool, so any test of it must compare against the exact
        /// stored text.
        /// </summary>
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        /// <summary>
        /// The three credit-limit figures are independent nullable decimals; nothing here
        /// recomputes the balance, so setting TOTALCREDITLIMIT to 100000 and UTILIZECREDITLIMIT to
        /// 40000 leaves BALANCECREDITLIMIT at whatever was last assigned rather than 60000.
        /// </summary>
        public Nullable<decimal> TOTALCREDITLIMIT { get; set; }
        public Nullable<decimal> UTILIZECREDITLIMIT { get; set; }
        public Nullable<decimal> BALANCECREDITLIMIT { get; set; }
        /// <summary>
        /// The target figures follow the same pattern: each is stored separately and none is
        /// derived from the others in this class.
        /// </summary>
        public Nullable<decimal> TOTALTARGET { get; set; }
        public Nullable<decimal> UTILIZETARGET { get; set; }
        public Nullable<decimal> BALANCETARGET { get; set; }
        public Nullable<System.DateTime> BIRTHDATE { get; set; }
        public string DISTRIBUTIONCHANNEL { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
        public string DEALERCLASSIFICATION { get; set; }
        public string TRANSPORTZONE { get; set; }
    
        public virtual ICollection<ADM_DEALER_TARGET> ADM_DEALER_TARGET { get; set; }
        public virtual ICollection<ADM_DEALER_ADDRESS> ADM_DEALER_ADDRESS { get; set; }
        /// <summary>
        /// Three CM_EMP references sit beside SALESPERSON_ID, BRANCHHEAD_ID and REGIONALHEAD_ID;
        /// nothing in this class ties a particular ID field to a particular one of these three
        /// properties.
        /// </summary>
        public virtual CM_EMP CM_EMP { get; set; }
        public virtual CM_EMP CM_EMP1 { get; set; }
        /// <summary>
        /// This single category reference is separate from the ADM_DEALER_PRODUCTCATEGORY
        /// collection, which holds per-category discount rows.
        /// </summary>
        public virtual CM_PRODUCT_CATEGORY CM_PRODUCT_CATEGORY { get; set; }
        public virtual MST_DEALER_CATEGORY MST_DEALER_CATEGORY { get; set; }
        public virtual MST_PRODUCT_DIVISION MST_PRODUCT_DIVISION { get; set; }
        public virtual CM_SEGMENT CM_SEGMENT { get; set; }
        public virtual ICollection<ADM_DEALER_PRODUCTCATEGORY> ADM_DEALER_PRODUCTCATEGORY { get; set; }
        public virtual CM_EMP CM_EMP2 { get; set; }
        public virtual ICollection<CLAIM_HDR> CLAIM_HDR { get; set; }
        public virtual ICollection<FOC_DEALER_MAPPING> FOC_DEALER_MAPPING { get; set; }
        public virtual ICollection<INVOICE_HDR> INVOICE_HDR { get; set; }
        public virtual ICollection<SCHEME_DEALER_DTL> SCHEME_DEALER_DTL { get; set; }
        public virtual ICollection<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
    }
}
