/*
 * Holds one role record as plain settable properties with no logic, plus a list of
 * MenuPermissionMapMaster items that stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class RoleMaster
    {
        public int ROLE_ID { get; set; }
        public string ROLENAME { get; set; }
        public string ROLEDESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public List<MenuPermissionMapMaster> MenuPermissionList { get; set; }
    }
}
