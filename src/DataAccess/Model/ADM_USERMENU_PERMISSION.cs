/*
 * Grants one permission on one user-menu pairing; it carries two references, MST_PERMISSION and
 * MST_PERMISSION1, beside the single PERMISSION_ID key.
 */
namespace DataAccess.Model
{
    public partial class ADM_USERMENU_PERMISSION
    {
        public ADM_USERMENU_PERMISSION()
        {
        }
    
        public int USERMENU_PERMISSION_ID { get; set; }
        public int USER_MENU_ID { get; set; }
        public int PERMISSION_ID { get; set; }
    
        public virtual ADM_USER_MENU ADM_USER_MENU { get; set; }
        public virtual MST_PERMISSION MST_PERMISSION { get; set; }
        public virtual MST_PERMISSION MST_PERMISSION1 { get; set; }
    }
}
