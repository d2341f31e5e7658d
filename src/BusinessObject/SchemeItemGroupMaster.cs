/*
 * Links one scheme to one item group by SCHEME_ID and ITEMGROUP_ID, with audit fields; CREATEDON
 * is required, and MODIFYON stays null until set.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemeItemGroupMaster
    {
        public int SCHEME_ITEMGROUP_DTL_ID { get; set; }
        public int SCHEME_ID { get; set; }
        public int ITEMGROUP_ID { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    }
}
