/*
 * Describes one deposit type by ID, code and name, with an active flag and create and modify audit
 * fields, all as plain get/set properties.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DepositTypeMaster
    {
        public int DEPOSITTYPEID { get; set; }
        public string DEPOSITTYPECODE { get; set; }
        public string DEPOSITTYPENAME { get; set; }
        /// <summary>
        /// The active flag is a string, not a bool, so checks against it must match its text
        /// values.
        /// </summary>
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
