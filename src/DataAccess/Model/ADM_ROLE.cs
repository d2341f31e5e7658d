/*
 * Describes a role with a name, description and active flag, and lists its menu grants and
 * user-role assignments. The constructor creates all three collections empty; ADM_USER_ROLE and
 * ADM_USER_ROLE1 are two separate sets of the same type, matching the two ADM_ROLE references on
 * ADM_USER_ROLE.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class ADM_ROLE
    {
        public ADM_ROLE()
        {
            this.ADM_ROLE_MENU = new HashSet<ADM_ROLE_MENU>();
            this.ADM_USER_ROLE = new HashSet<ADM_USER_ROLE>();
            this.ADM_USER_ROLE1 = new HashSet<ADM_USER_ROLE>();
        }
    
        public int ROLE_ID { get; set; }
        public string ROLENAME { get; set; }
        public string ROLEDESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    
        public virtual ICollection<ADM_ROLE_MENU> ADM_ROLE_MENU { get; set; }
        public virtual ICollection<ADM_USER_ROLE> ADM_USER_ROLE { get; set; }
        /// <summary>
        /// Rows added to one of these two collections do not appear in the other.
        /// </summary>
        public virtual ICollection<ADM_USER_ROLE> ADM_USER_ROLE1 { get; set; }
    }
}
