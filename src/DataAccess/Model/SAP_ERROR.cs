/*
 * Holds one error record: an ID, the message text, a nullable DATE and a FUNCTIONTYPE string.
 */
using System;

namespace DataAccess.Model
{
    public partial class SAP_ERROR
    {
        public int ID { get; set; }
        public string ERRORMSG { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        public string FUNCTIONTYPE { get; set; }
    }
}
