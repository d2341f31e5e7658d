/*
 * Records one password value for a user with who created it and when; USERID is nullable, so a row
 * may have no owner, and ADM_USER is its only link.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class ADM_USER_PASSWORD
    {
        public ADM_USER_PASSWORD()
        {
        }
    
        public int USERPSDID { get; set; }
        public Nullable<int> USERID { get; set; }
        public string PASSWORD { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
    }
}
