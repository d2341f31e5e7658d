/*
 * Keeps one stored PASSWORD per USERPSDID row, tied to a nullable USERID and stamped with its
 * creator and creation time.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UserPasswordMaster
    {
        public int USERPSDID { get; set; }
        public Nullable<int> USERID { get; set; }
        public string PASSWORD { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
