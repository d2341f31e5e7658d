/*
 * Links a ROLE_MENU_ID row to a PERMISSION_ID under its own ROLEMENUE_PERMISSION_ID key, with no
 * logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class RoleMenuPermissionMapping
    {
        public int ROLEMENUE_PERMISSION_ID { get; set; }
        public int ROLE_MENU_ID { get; set; }
        public int PERMISSION_ID { get; set; }
    }
}
