/*
 * Pairs a user with a menu and lists the permissions granted on that pairing; the constructor
 * starts the permission collection empty. It has two references each to ADM_USER and MST_MENU,
 * while only one USER_ID and one MENU_ID key are declared.
 */
namespace DataAccess.Model
{
    using System.Collections.Generic;
    
    public partial class ADM_USER_MENU
    {
        public ADM_USER_MENU()
        {
            this.ADM_USERMENU_PERMISSION = new HashSet<ADM_USERMENU_PERMISSION>();
        }
    
        public int USER_MENU_ID { get; set; }
        public int USER_ID { get; set; }
        public int MENU_ID { get; set; }
    
        public virtual ADM_USER ADM_USER { get; set; }
        public virtual ADM_USER ADM_USER1 { get; set; }
        public virtual MST_MENU MST_MENU { get; set; }
        public virtual ICollection<ADM_USERMENU_PERMISSION> ADM_USERMENU_PERMISSION { get; set; }
        public virtual MST_MENU MST_MENU1 { get; set; }
    }
}
