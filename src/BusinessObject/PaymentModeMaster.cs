/*
 * Describes one payment mode by ID, code and name, with a string active flag and create and modify
 * audit fields, as settable properties with no behavior.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PaymentModeMaster
    {
        public int PAYMENTMODEID { get; set; }
        public string PAYMENTMODECODE { get; set; }
        public string PAYMENTMODENAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
