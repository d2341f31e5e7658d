/*
 * Represents a market visit type name with its flag and creation fields; the flag is IS_ACTIVE
 * here, unlike ISACTIVE in most classes.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class MST_MARKETVISITTYPE
    {
        public int ID { get; set; }
        public string TYPENAME { get; set; }
        public string IS_ACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
