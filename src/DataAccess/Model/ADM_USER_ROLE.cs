/*
 * Assigns a role to a user; its key property is USER_MENU_ID, and it carries two ADM_ROLE and
 * three ADM_USER references beside the single USER_ID and ROLE_ID keys.
 */
namespace DataAccess.Model
{
    public partial class ADM_USER_ROLE
    {
        public ADM_USER_ROLE()
        {
        }
    
        public int USER_MENU_ID { get; set; }
        public int USER_ID { get; set; }
        public int ROLE_ID { get; set; }
    
        public virtual ADM_ROLE ADM_ROLE { get; set; }
        public virtual ADM_ROLE ADM_ROLE1 { get; set; }
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual ADM_USER ADM_USER1 { get; set; }
        public virtual ADM_USER ADM_USER2 { get; set; }
    }
}
