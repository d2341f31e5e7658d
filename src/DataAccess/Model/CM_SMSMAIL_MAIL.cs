/*
 * Records one mail entry: sender, recipients, subject, body, attachment, reference number, status,
 * sent and posting dates, tied to an event by EVENT_ID.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_SMSMAIL_MAIL
    {
        public int SMSMAIL_ID { get; set; }
        /// <summary>
        /// Non-nullable, unlike EVENT_ID in CM_SMSMAIL_FORMAT_MST; an unset value is 0.
        /// </summary>
        public int EVENT_ID { get; set; }
        public string FROMMAILID { get; set; }
        public string TOMAILID { get; set; }
        public string CCMAILID { get; set; }
        public string BCCMAILID { get; set; }
        public string MAILSUBJECT { get; set; }
        public string MAILBODYTXT { get; set; }
        public string MAILSTATUS { get; set; }
        /// <summary>
        /// Nullable, so a row may hold no sent date.
        /// </summary>
        public Nullable<System.DateTime> MAILSENTDATE { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public string MAIL_ATTACHMENT { get; set; }
        public string REFERENCESNO { get; set; }
        public string HAEDERVAlUE { get; set; }
        public Nullable<System.DateTime> POSTINGDATE { get; set; }
    }
}
