/*
 * Holds one prospect's full profile: identity and type, plant and organization text, relation
 * party, and segment, division and category links. It also covers payment and commercial terms,
 * tax numbers with attachments, contacts, the assigned sales person and branch and regional heads,
 * monthly figures, appointment and approval status, location, signature and image, and audit
 * fields. Every member is a plain auto-property, so no field is checked or derived from another,
 * and ProspectTypeName is text kept beside PROSPECTTYPE_ID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ProspectMaster
    {
        public int PROSPECT_ID { get; set; }
        public string PROSPECTCODE { get; set; }
        public string PROSPECTNAME { get; set; }
        public string ISACTIVE { get; set; }
        /// <summary>
        /// Non-nullable type link that reads 0 until set; the other links below are nullable.
        /// </summary>
        public int PROSPECTTYPE_ID { get; set; }
        public string PLANT { get; set; }
        public string ORGANIZATION { get; set; }
        public string RELATIONPARTY { get; set; }
        public string RELATIONPARTYCODE { get; set; }
        public Nullable<int> UNLOADINGPOINT_ID { get; set; }
        public Nullable<int> SEGMENT_ID { get; set; }
        public Nullable<int> PRODUCTDIVISION_ID { get; set; }
        public Nullable<int> DEALERCATEGORY_ID { get; set; }
        public string PAYTERMS { get; set; }
        /// <summary>
        /// Held as a nullable decimal, while PROSPECT_PAN_NO and the attachment fields are strings.
        /// </summary>
        public Nullable<decimal> PROSPECT_GST_NO { get; set; }
        public string GST_ATCH { get; set; }
        public string PROSPECT_PAN_NO { get; set; }
        public string PAN_ATCH { get; set; }
        /// <summary>
        /// These commercial terms are strings, not numbers, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        public string CREDITLIMIT { get; set; }
        public string TGT { get; set; }
        public string TPT { get; set; }
        public string FREIGHTPERCB { get; set; }
        public string FREIGHTTOPAYPAID { get; set; }
        public Nullable<decimal> INS { get; set; }
        public string CONTACTPERSON1 { get; set; }
        public string PROSPECT_MOBILENO1 { get; set; }
        public string CONTACTPERSON2 { get; set; }
        public string PROSPECT_MOBILENO2 { get; set; }
        /// <summary>
        /// The phone number is a nullable decimal while the mobile numbers above are strings.
        /// </summary>
        public Nullable<decimal> PROSPECTPHONENO { get; set; }
        public string PROSPECT_EMAILID { get; set; }
        public string PROSPECT_FAXNO { get; set; }
        public Nullable<int> SALESPERSON_ID { get; set; }
        public Nullable<int> BRANCHHEAD_ID { get; set; }
        public Nullable<int> REGIONALHEAD_ID { get; set; }
        public string PROP_NAME { get; set; }
        public Nullable<decimal> MNTH_TOT_CONTR { get; set; }
        public Nullable<decimal> MNTH_TOT_LUMX { get; set; }
        public Nullable<decimal> MNTH_LUMX_PRDC { get; set; }
        public Nullable<decimal> MNTH_LUMX_RNG_VAL { get; set; }
        /// <summary>
        /// The flags are strings, each paired with a nullable date for appointment or approval.
        /// </summary>
        public string APNTD_FLAG { get; set; }
        public Nullable<System.DateTime> APNTD_DATE { get; set; }
        public string REMARKS { get; set; }
        public string APPROVED_FLAG { get; set; }
        public string APPROVEDBY { get; set; }
        public Nullable<System.DateTime> APPROVED_DATE { get; set; }
        public string PROSPECT_FTMT_ENTRY { get; set; }
        public string AUTO_ELEC { get; set; }
        public string GEO_LOC { get; set; }
        /// <summary>
        /// GEO_LOC is text, while latitude and longitude are nullable decimals.
        /// </summary>
        public Nullable<decimal> GEO_LAT { get; set; }
        public Nullable<decimal> GEO_LONG { get; set; }
        public string PROSPECT_SIGN { get; set; }
        public string PROSPECT_IMG { get; set; }
        public string APP_FLAG { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string ProspectTypeName { get; set; }
    }
}
