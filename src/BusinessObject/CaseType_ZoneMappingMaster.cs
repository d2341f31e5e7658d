/*
 * Maps a case type to a zone, with revision, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CaseType_ZoneMappingMaster
    {
        public int CASEZONEID { get; set; }
        public int CASETYPEID { get; set; }
        /// <summary>
        /// ZONEID is nullable while CASETYPEID is not, so a mapping may lack a zone but always
        /// carries a CASETYPEID, which is 0 if unset.
        /// </summary>
        public Nullable<int> ZONEID { get; set; }
        public Nullable<int> REVISION { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
