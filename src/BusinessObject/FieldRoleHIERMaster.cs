/*
 * Assigns a field role to a user for a validity window, with audit fields, as plain properties.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class FieldRoleHIERMaster
    {
        public int FRH_ID { get; set; }
        /// <summary>
        /// FNC_ID and USER_ID are non-nullable ints and read 0 on a new instance.
        /// </summary>
        public int FNC_ID { get; set; }
        public string FIELD_ROLE { get; set; }
        public int USER_ID { get; set; }
        /// <summary>
        /// Both bounds of the window are nullable, so either end may be left as null.
        /// </summary>
        public Nullable<System.DateTime> VALID_FROM { get; set; }
        public Nullable<System.DateTime> VALID_TO { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
