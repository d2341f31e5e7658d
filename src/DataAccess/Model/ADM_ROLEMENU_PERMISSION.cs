/*
 * Grants one permission on one role-menu pairing; all three keys are plain ints, so any left unset
 * reads 0.
 */
namespace DataAccess.Model
{
    public partial class ADM_ROLEMENU_PERMISSION
    {
        public ADM_ROLEMENU_PERMISSION()
        {
        }
    
        public int ROLEMENUE_PERMISSION_ID { get; set; }
        public int ROLE_MENU_ID { get; set; }
        public int PERMISSION_ID { get; set; }
    
        public virtual ADM_ROLE_MENU ADM_ROLE_MENU { get; set; }
        public virtual MST_PERMISSION MST_PERMISSION { get; set; }
    }
}
