/*
 * Holds one UOM_ID row with UOMCD, UOMDESC, a string ISACTIVE flag, and creation and change
 * stamps. Every field except the key may be null.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class UmoMaster
    {
        public int UOM_ID { get; set; }
        public string UOMCD { get; set; }
        public string UOMDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
