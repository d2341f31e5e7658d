/*
 * Names one market visit type, with an active flag and creation audit only; it has no modify
 * fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class MarketVisitTypeMaster
    {
        public int ID { get; set; }
        public string TYPENAME { get; set; }
        public string IS_ACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
