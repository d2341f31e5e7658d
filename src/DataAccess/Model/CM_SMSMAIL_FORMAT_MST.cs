/*
 * Stores a message format with subject, body, an SMSORMAIL string and HAEDERVAlUE. Its nullable
 * EVENT_ID shares its name with the key of CM_SMSMAIL_EVENT_MST and carries no navigation
 * property.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_SMSMAIL_FORMAT_MST
    {
        public int SMSMAILFORMAT_ID { get; set; }
        public Nullable<int> EVENT_ID { get; set; }
        public string SMSORMAIL { get; set; }
        public string MAILSUBJECT { get; set; }
        public string MAILBODY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public string HAEDERVAlUE { get; set; }
    }
}
