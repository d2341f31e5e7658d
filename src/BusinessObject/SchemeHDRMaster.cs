/*
 * Holds one scheme header with code, name, status, apply-on id, validity dates, approval fields
 * and plant.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemeHDRMaster
    {
        public int SCHEME_ID { get; set; }
        public string SCHEMECODE { get; set; }
        public string SCHEMENAME { get; set; }
        public int SCHEMESTATUS { get; set; }
        public int APPLY_ON_ID { get; set; }
        /// <summary>
        /// FROM_DATE is required and reads as DateTime.MinValue if never set, while TO_DATE may be
        /// null; nothing here checks that FROM_DATE comes before TO_DATE.
        /// </summary>
        public System.DateTime FROM_DATE { get; set; }
        public Nullable<System.DateTime> TO_DATE { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public string APPROVE_STATUS { get; set; }
        public string APPROVE_REMARKS { get; set; }
        public Nullable<int> PLANTID { get; set; }
    }
}
