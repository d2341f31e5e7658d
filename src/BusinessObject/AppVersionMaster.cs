/*
 * Holds one app version entry with its creation audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class AppVersionMaster
    {
        public int ID { get; set; }
        /// <summary>
        /// As a decimal, 1.10 and 1.1 compare equal, while 1.9 is greater than 1.10.
        /// </summary>
        public decimal APP_VERSION { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
    }
}
