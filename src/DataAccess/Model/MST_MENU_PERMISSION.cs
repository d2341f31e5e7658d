/*
 * Links one MST_MENU to one MST_PERMISSION through nullable MENU_ID and PERMISSION_ID keys and
 * matching reference properties.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class MST_MENU_PERMISSION
    {
        public int MENU_PERMISSION_ID { get; set; }
        public Nullable<int> MENU_ID { get; set; }
        public Nullable<int> PERMISSION_ID { get; set; }
    
        public virtual MST_MENU MST_MENU { get; set; }
        public virtual MST_PERMISSION MST_PERMISSION { get; set; }
    }
}
