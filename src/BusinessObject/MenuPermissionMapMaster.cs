/*
 * Links one menu to one permission by their IDs, both nullable, and has its own numeric key.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class MenuPermissionMapMaster
    {
        public int MENU_PERMISSION_ID { get; set; }
        public Nullable<int> MENU_ID { get; set; }
        public Nullable<int> PERMISSION_ID { get; set; }
    }
}
