/*
 * Describes a user type by name, description, CODE and ISACTIVE. Its stamps are CREATEDON and
 * MODIFIEDON, not the CREATEDDATE and MODIFIEDDATE names the other classes here use, so any
 * mapping by name must match these.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UserTypeMaster
    {
        public int USERTYPE_ID { get; set; }
        public string USERTYPE_NAME { get; set; }
        public string USERTYPE_DESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDON { get; set; }
        public string CODE { get; set; }
    }
}
