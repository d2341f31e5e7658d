/*
 * Holds an item group header with code, name, description, active flag, optional plant link and
 * audit fields. Detail rows refer to it by ITEMGRPHDR_ID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ItemGroupMaster
    {
        public int ITEMGRPHDR_ID { get; set; }
        public string ITEMGRPCODE { get; set; }
        public string ITEMGRPNAME { get; set; }
        public string ITEMGRPDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue if never assigned.
        /// </summary>
        public System.DateTime CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
        public Nullable<int> PLANTID { get; set; }
    }
}
