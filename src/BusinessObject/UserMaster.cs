/*
 * Holds a user account with links to dealer, employee, type and role; the login code and password;
 * reset token and expiry; string flags for login, active, admin and block state; and a list of
 * MenuPermissionMapMaster entries.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UserMaster
    {
        public int USER_ID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public Nullable<int> EMP_ID { get; set; }
        public Nullable<int> USERTYPE_ID { get; set; }
        public string USERCODE { get; set; }
        public string PASSWORD { get; set; }
        public string ISUSERLOGGEDIN { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public string IsAdmin { get; set; }
        public string PASSWORDRESETTOKEN { get; set; }
        public Nullable<System.DateTime> PASSWORDRESETEXPIRTION { get; set; }
        public Nullable<int> ROLEID { get; set; }
        public string ISBLOCK { get; set; }
        public string BLOCKREASON { get; set; }
        /// <summary>
        /// MenuPermissionList has no initializer, so it is null until assigned, and callers that
        /// iterate it must check for null first.
        /// </summary>
        public List<MenuPermissionMapMaster> MenuPermissionList { get; set; }
    }
}
