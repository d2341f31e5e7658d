/*
 * Holds one application version record: a required decimal version number plus an optional
 * creation time and creator.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class MST_APPVERSION
    {
        public int ID { get; set; }
        public decimal APP_VERSION { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
    }
}
