/*
 * Carries one account's name, active flag and audit fields as plain properties, with nothing
 * validated or computed.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class AccountMaster
    {
        /// <summary>
        /// ACCOUNTID is a non-nullable int, so an unset one reads 0.
        /// </summary>
        public int ACCOUNTID { get; set; }
        public string ACCOUNTNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
