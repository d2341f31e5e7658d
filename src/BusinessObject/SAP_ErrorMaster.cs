/*
 * Records one error message with its nullable date, a function type label and an integer id.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAP_ErrorMaster
    {
        public int ID { get; set; }
        public string ERRORMSG { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        public string FUNCTIONTYPE { get; set; }
    }
}
