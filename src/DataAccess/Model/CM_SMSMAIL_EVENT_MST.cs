/*
 * Plain record naming an event by EVENT_ID and EVENTNAME, with per-event CC and BCC strings and
 * nullable audit fields; it has no navigation properties.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_SMSMAIL_EVENT_MST
    {
        public int EVENT_ID { get; set; }
        public string EVENTNAME { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
    }
}
