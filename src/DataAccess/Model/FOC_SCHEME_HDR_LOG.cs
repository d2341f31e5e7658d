/*
 * Entity Framework entity copying the FOC_SCHEME_HDR columns, with its own FOCSCHEMEOGID, an
 * optional FOCSCHEMEID for the scheme it copies, and a LOGDATE. It has no collections or
 * references, so loading a log row pulls in no related rows.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_SCHEME_HDR_LOG
    {
        public int FOCSCHEMEOGID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public string SCHEMENO { get; set; }
        public string SCHEMENAME { get; set; }
        public Nullable<System.DateTime> FROMDATE { get; set; }
        public Nullable<System.DateTime> TODATE { get; set; }
        public Nullable<int> STATUS { get; set; }
        public Nullable<int> APPROVE_STATUS { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
        public Nullable<System.DateTime> LOGDATE { get; set; }
    }
}
