/*
 * Pairs a role id with a menu id under its own ROLE_MENU_ID key.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class RoleMenuMapping
    {
        public int ROLE_MENU_ID { get; set; }
        public int ROLE_ID { get; set; }
        public int MENU_ID { get; set; }
    }
}
