/*
 * Represents a menu entry with its code, name, page title, URL, image path, optional parent id,
 * display order and the ISACTIVE and ISDISPLAY flags. The constructor creates all four related
 * collections empty. Menus nest only through the PARENTMENUID number, since this class holds no
 * reference to a parent MST_MENU.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_MENU
    {
        public MST_MENU()
        {
            this.ADM_ROLE_MENU = new HashSet<ADM_ROLE_MENU>();
            this.ADM_USER_MENU = new HashSet<ADM_USER_MENU>();
            // ADM_USER_MENU and ADM_USER_MENU1 share an element type but are separate sets for two
            // distinct relationships; adding to one leaves the other unchanged.
            this.ADM_USER_MENU1 = new HashSet<ADM_USER_MENU>();
            this.MST_MENU_PERMISSION = new HashSet<MST_MENU_PERMISSION>();
        }
        
        public int MENU_ID { get; set; }
        public string MENUCODE { get; set; }
        public string MENUNAME { get; set; }
        public string PAGETITLE { get; set; }
        /// <summary>
        /// A null PARENTMENUID marks an entry with no parent id recorded.
        /// </summary>
        public Nullable<int> PARENTMENUID { get; set; }
        /// <summary>
        /// Nullable, so any sort on DISPLAYORDER must decide where entries without a value fall.
        /// </summary>
        public Nullable<int> DISPLAYORDER { get; set; }
        public string URL { get; set; }
        public string IMAGEPATH { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string ISDISPLAY { get; set; }
    
        public virtual ICollection<ADM_ROLE_MENU> ADM_ROLE_MENU { get; set; }
        public virtual ICollection<ADM_USER_MENU> ADM_USER_MENU { get; set; }
        public virtual ICollection<ADM_USER_MENU> ADM_USER_MENU1 { get; set; }
        public virtual ICollection<MST_MENU_PERMISSION> MST_MENU_PERMISSION { get; set; }
    }
}
