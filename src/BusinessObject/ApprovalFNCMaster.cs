/*
 * Holds one FNC entry with its code, name and creation audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ApprovalFNCMaster
    {
        /// <summary>
        /// FNC_ID reads 0 until assigned.
        /// </summary>
        public int FNC_ID { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
