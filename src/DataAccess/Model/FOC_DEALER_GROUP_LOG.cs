/*
 * Repeats every FOC_DEALER_GROUP column, including FOCDEALERGROUPID as a nullable int, under its
 * own FOCDEALERGROUPLOGID key. It carries no references to related rows.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class FOC_DEALER_GROUP_LOG
    {
        public int FOCDEALERGROUPLOGID { get; set; }
        public Nullable<int> FOCDEALERGROUPID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public Nullable<int> PARTYGRPHDR_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    

    }
}
