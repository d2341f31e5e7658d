/*
 * Gathers a user's ids for type, role, employee and dealer, holding USERTYPE_NAME and ROLENAME as
 * text beside their ids, plus name, contact fields and an active flag. It carries no password
 * field.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UserInfo
    {
        public int USER_ID { get; set; }
        public string USERCODE { get; set; }
        public Nullable<int> USERTYPE_ID { get; set; }
        public string USERTYPE_NAME { get; set; }
        public Nullable<int> ROLEID { get; set; }
        public string ROLENAME { get; set; }
        public Nullable<int> EMP_ID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public string NAME { get; set; }
        public string EMAIL { get; set; }
        public string MOBILE { get; set; }
        public string ISACTIVE { get; set; }
    }
}
