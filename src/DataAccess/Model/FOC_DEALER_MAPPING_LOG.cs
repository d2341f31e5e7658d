/*
 * Holds a nullable FOCDEALERMAPPINGID with FOCSCHEMEID, DEALER_ID and stamps under its own
 * FOCDEALERMAPPINGLOGID key. Every field except that key may be null, and it has no references to
 * related rows.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class FOC_DEALER_MAPPING_LOG
    {
        public int FOCDEALERMAPPINGLOGID { get; set; }
        public Nullable<int> FOCDEALERMAPPINGID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    

    }
}
