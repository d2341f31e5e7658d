/*
 * Holds one planned or actual visit line under a plan: purpose, city, prospect and shop details,
 * planned and actual times, status, remarks, approval, check-in and check-out positions and
 * addresses, check-out image and signature, market visit type and customer. The planned times
 * PLANINTIME and PLANTOUTTIME and the actual times CHECKINTIME and CHECKOUTTIME are separate
 * nullable properties, and no order between them is enforced.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DSR_DTLMaster
    {
        public int DTLPLAN_ID { get; set; }
        /// <summary>
        /// Besides DTLPLAN_ID, PLANID is the only non-nullable int, and it reads 0 until set.
        /// </summary>
        public int PLANID { get; set; }
        public string PURPOSE { get; set; }
        public Nullable<int> CITYID { get; set; }
        public Nullable<int> PROSPECTTYPEID { get; set; }
        public string PROSPECTNAME { get; set; }
        public string SHOPNO { get; set; }
        public string CONTACTPERSON { get; set; }
        public string CONTACTNUMBER { get; set; }
        public string MOBILE { get; set; }
        public string MARKETNAME { get; set; }
        public Nullable<System.DateTime> PLANINTIME { get; set; }
        public Nullable<System.DateTime> PLANTOUTTIME { get; set; }
        public Nullable<System.DateTime> CHECKINTIME { get; set; }
        public Nullable<System.DateTime> CHECKOUTTIME { get; set; }
        /// <summary>
        /// IS_PALNNEDVISIT and IS_APPROVE are strings, and the class defines no set of allowed
        /// values for them.
        /// </summary>
        public string IS_PALNNEDVISIT { get; set; }
        public Nullable<int> STATUSNUMBER { get; set; }
        public string REMARKS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> R_DTLPLANID { get; set; }
        public string IS_APPROVE { get; set; }
        public string APPROVALREMARKS { get; set; }
        public string CHECKINLONGITUDE { get; set; }
        public string CHECKOUTLONGITUDE { get; set; }
        public string CHECKINTLATITUDE { get; set; }
        public string CHECKOUTLATITUDE { get; set; }
        public string CHECKINADDRESS { get; set; }
        public string CHECKOUTADDRESS { get; set; }
        public string ACTUAL_REMARKS { get; set; }
        public string SHOPADDRESS { get; set; }
        public string CHECKOUTIMAGE { get; set; }
        public string CHECKOUTSIGNATURE { get; set; }
        public string MARKETVISITTYPE { get; set; }
        /// <summary>
        /// CustomerID is nullable, so a visit line may name no customer.
        /// </summary>
        public Nullable<int> CustomerID { get; set; }
    }
}
