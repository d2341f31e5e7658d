/*
 * Holds a norms record tied to an optional DESIGNATIONID. DesignationName sits beside that id as a
 * plain string, and nothing here keeps the two in agreement.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelNormsHDRMaster
    {
        public int TRAVELNORMSID { get; set; }
        public string TRAVELNORMSCODE { get; set; }
        public Nullable<int> DESIGNATIONID { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string DesignationName { get; set; }
    }
}
