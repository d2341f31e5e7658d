/*
 * Holds one apply-on option with code, name, description and audit fields; CREATEDON is a
 * non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemeApplyMaster
    {
        public int APPLY_ON_ID { get; set; }
        public string CODE { get; set; }
        public string APPLY_ON_NAME { get; set; }
        public string APPLY_ON_DESCRIPTION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    }
}
