/*
 * Holds one address of an employee, tied back through EMP_ID and to a pin entry through PIN_ID,
 * with audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Employee_Address
    {
        public int EMPAD_ID { get; set; }
        public Nullable<int> EMP_ID { get; set; }
        /// <summary>
        /// Free text, so several addresses for one employee are told apart by this string.
        /// </summary>
        public string ADDRESSTYPE { get; set; }
        public string ADDRESS { get; set; }
        public Nullable<int> PIN_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
