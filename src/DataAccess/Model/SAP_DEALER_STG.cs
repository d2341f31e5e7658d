/*
 * Holds one flat row of SAP_DEALER_STG data: customer and vendor codes, contact and address text,
 * tax registrations, payment and freight terms, transport and price-group codes, per-category
 * fields and sync status. Every field except Id and SYNCDATE is a string, so numbers, dates and
 * flags arrive as text and are checked or converted only by code that reads them. It has no
 * navigation properties.
 */
using System;

namespace DataAccess.Model
{
    public partial class SAP_DEALER_STG
    {
        public int Id { get; set; }
        public string SALESORG { get; set; }
        public string DISTRIBUTIONCHANNEL { get; set; }
        public string CUSTOMERCODE { get; set; }
        public string CUSTOMERLINKAGE { get; set; }
        public string GSTNO { get; set; }
        public string VENDORCODE { get; set; }
        public string VENDORLINKAGE { get; set; }
        /// <summary>
        /// CUSTOMERCREDITLIMIT is text, so reading it as a number needs parsing, and a null or
        /// empty value has no numeric form.
        /// </summary>
        public string CUSTOMERCREDITLIMIT { get; set; }
        public string MOBILENO { get; set; }
        public string EMAIL { get; set; }
        public string COMPANYNAME { get; set; }
        public string COMPANYADDRESS { get; set; }
        public string CITY { get; set; }
        public string PINCODE { get; set; }
        public string STATE { get; set; }
        public string COUNTRY { get; set; }
        public string CUSTOMERGROUPCODE { get; set; }
        public string CUSTOMERGROUPNAME { get; set; }
        public string SEARCHTERM1 { get; set; }
        public string ECCNO { get; set; }
        public string EXCISEREGNO { get; set; }
        public string EXCISEREGRANGE { get; set; }
        public string EXCISEDIV { get; set; }
        public string EXCISECOMMISSIONERATE { get; set; }
        public string CSTNO { get; set; }
        public string LSTNO { get; set; }
        public string PAN { get; set; }
        public string SERVICETAXREGNO { get; set; }
        public string PAYMENTTERMS { get; set; }
        public string PAYMENTTERMSTEXT { get; set; }
        public string RECONACCOUNT { get; set; }
        public string CMCODE { get; set; }
        public string TRANSPORTCODE { get; set; }
        public string TRANSPORTNAME { get; set; }
        public string FREIGHTTERMS1 { get; set; }
        public string FREIGHTTERMS2 { get; set; }
        /// <summary>
        /// FREIGHTAMOUNT is also text, unlike the decimal amounts on other model classes.
        /// </summary>
        public string FREIGHTAMOUNT { get; set; }
        public string TRANSPORTZONE { get; set; }
        public string TRANSPORTZONENAME { get; set; }
        /// <summary>
        /// DELETIONFLAG and ISSYNC are string flags whose allowed values this class does not
        /// define.
        /// </summary>
        public string DELETIONFLAG { get; set; }
        public string PRICEGROUP { get; set; }
        public string PRICEGROUPDESCRIPTION { get; set; }
        public string UNLOADINGPOSTRING { get; set; }
        public string CUSTOMERCREATEDBY { get; set; }
        /// <summary>
        /// CUSTOMERCREATIONDATE and LASTCUSTOMERCHANGESDATE are strings, while SYNCDATE is a
        /// nullable DateTime.
        /// </summary>
        public string CUSTOMERCREATIONDATE { get; set; }
        public string LASTCUSTOMERCHANGESBY { get; set; }
        public string LASTCUSTOMERCHANGESDATE { get; set; }
        public string CASHMGMTACC { get; set; }
        public string ORGANIZATION { get; set; }
        /// <summary>
        /// TARGET through FILTER each hold one string, with no type or range enforced.
        /// </summary>
        public string TARGET { get; set; }
        public string LIGHT { get; set; }
        public string MIRROR { get; set; }
        public string HORN { get; set; }
        public string ELECTRICALS { get; set; }
        public string CABLE { get; set; }
        public string OTHER { get; set; }
        public string CAWLING { get; set; }
        public string FENDOR { get; set; }
        public string BULB { get; set; }
        public string FILTER { get; set; }
        public string BILLINGADDRESS { get; set; }
        public string PLANTCODE { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
        public string ISSYNC { get; set; }
        public string MAINDEALERCODE { get; set; }
    }
}
