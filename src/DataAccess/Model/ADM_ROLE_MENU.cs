/*
 * Pairs a role with a menu and, through ADM_ROLEMENU_PERMISSION, lists the permissions that
 * pairing grants; the constructor starts that collection empty so permissions can be added at
 * once.
 */
namespace DataAccess.Model
{
    using System.Collections.Generic;
    
    public partial class ADM_ROLE_MENU
    {
        public ADM_ROLE_MENU()
        {
            this.ADM_ROLEMENU_PERMISSION = new HashSet<ADM_ROLEMENU_PERMISSION>();
        }
    
        public int ROLE_MENU_ID { get; set; }
        public int ROLE_ID { get; set; }
        public int MENU_ID { get; set; }
    
        public virtual ADM_ROLE ADM_ROLE { get; set; }
        public virtual MST_MENU MST_MENU { get; set; }
        public virtual ICollection<ADM_ROLEMENU_PERMISSION> ADM_ROLEMENU_PERMISSION { get; set; }
    }
}
