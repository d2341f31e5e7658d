/*
 * Represents a named permission with a description, active flag and audit fields, and four
 * collections of link entities, all created empty by the constructor. MST_MENU_PERMISSION ties the
 * permission to menus; the role and user link types each hang off it as well.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_PERMISSION
    {
        public MST_PERMISSION()
        {
            this.ADM_ROLEMENU_PERMISSION = new HashSet<ADM_ROLEMENU_PERMISSION>();
            this.ADM_USERMENU_PERMISSION = new HashSet<ADM_USERMENU_PERMISSION>();
            // ADM_USERMENU_PERMISSION and ADM_USERMENU_PERMISSION1 share an element type but
            // belong to two separate relationships.
            this.ADM_USERMENU_PERMISSION1 = new HashSet<ADM_USERMENU_PERMISSION>();
            this.MST_MENU_PERMISSION = new HashSet<MST_MENU_PERMISSION>();
        }
        
        public int PERMISSION_ID { get; set; }
        public string PERMISSIONNAME { get; set; }
        public string PERMISSIONDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Audit dates here are CREATEDON and MODIFIEDON, not the CREATEDDATE and MODIFIEDDATE used
        /// by most classes in this namespace.
        /// </summary>
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDON { get; set; }
    
        public virtual ICollection<ADM_ROLEMENU_PERMISSION> ADM_ROLEMENU_PERMISSION { get; set; }
        public virtual ICollection<ADM_USERMENU_PERMISSION> ADM_USERMENU_PERMISSION { get; set; }
        public virtual ICollection<ADM_USERMENU_PERMISSION> ADM_USERMENU_PERMISSION1 { get; set; }
        public virtual ICollection<MST_MENU_PERMISSION> MST_MENU_PERMISSION { get; set; }
    }
}
