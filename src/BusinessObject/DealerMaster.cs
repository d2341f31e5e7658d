/*
 * Holds one dealer with plant, segment, division and category links, commercial and tax fields,
 * contacts, the sales person, branch head and regional head ids, audit fields, credit limit and
 * target figures, birth date, channel, classification, transport zone and user link. The credit
 * and target figures repeat those of DealerCreditTargetInfo, and nothing links the two classes.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DealerMaster
    {
        /// <summary>
        /// DEALER_ID is the only non-nullable int in this class, and it reads 0 until set.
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
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        /// <summary>
        /// TOTALCREDITLIMIT, UTILIZECREDITLIMIT and BALANCECREDITLIMIT are independent. For
        /// example, a total of 100000 with 40000 utilized does not set the balance to 60000, so
        /// whoever fills the object must assign it.
        /// </summary>
        public Nullable<decimal> TOTALCREDITLIMIT { get; set; }
        public Nullable<decimal> UTILIZECREDITLIMIT { get; set; }
        public Nullable<decimal> BALANCECREDITLIMIT { get; set; }
        public Nullable<decimal> TOTALTARGET { get; set; }
        public Nullable<decimal> UTILIZETARGET { get; set; }
        public Nullable<decimal> BALANCETARGET { get; set; }
        public Nullable<System.DateTime> BIRTHDATE { get; set; }
        public string DISTRIBUTIONCHANNEL { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
        public string DEALERCLASSIFICATION { get; set; }
        public string TRANSPORTZONE { get; set; }
        /// <summary>
        /// User_ID is a nullable int, so a dealer may have no linked user.
        /// </summary>
        public Nullable<int> User_ID { get; set; }
    }
}
