/*
 * Entity Framework entity for one image attached to a complaint detail line. It is linked by
 * CDTLID only as a plain int, with no navigation property back to COMPLAINT_DTL.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class COMPLAINT_DTL_ATTACHMENT
    {
        public int CDTLATTID { get; set; }
        public int CDTLID { get; set; }
        public string IMAGENAME { get; set; }
        public string IMAGEPATH { get; set; }
        public string IMAGETYPE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
