/*
 * Plain territory record with code, name, description, an optional COUNTRY_ID and a CM_COUNTRY
 * reference; it declares no constructor and no collections.
 */
namespace DataAccess.Model {
    using System;
    
    public partial class CM_TERRITORY
    {
        public int TERRITORY_ID { get; set; }
        public string TERRITORYCODE { get; set; }
        public string TERRITORYNAME { get; set; }
        public string TERRITORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// Nullable: a territory may carry no country id.
        /// </summary>
        public Nullable<int> COUNTRY_ID { get; set; }
    
        public virtual CM_COUNTRY CM_COUNTRY { get; set; }
    }
}
