/*
 * Holds one image attachment of a complaint line, keyed by CDTLID, with name, path, type, audit
 * fields, a nullable partId and a remark.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Complaint_DTL_AttachmentMaster
    {
        public int CDTLATTID { get; set; }
        /// <summary>
        /// CDTLID is non-nullable, so every attachment carries a line id, which is 0 if unset.
        /// </summary>
        public int CDTLID { get; set; }
        public string IMAGENAME { get; set; }
        public string IMAGEPATH { get; set; }
        public string IMAGETYPE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> partId { get; set; }
        public string remark { get; set; }
    }
}
