/*
 * Describes one permission by name and description, with a string active flag and audit fields.
 * MenuMaster carries lists of these.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PermissionMaster
    {
        public int PERMISSION_ID { get; set; }
        public string PERMISSIONNAME { get; set; }
        public string PERMISSIONDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDON { get; set; }
    }
}
