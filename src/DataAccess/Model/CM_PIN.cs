/*
 * Represents a PIN record with locality code and name and an optional city, and reaches the dealer
 * addresses, employee addresses and prospect addresses that refer to it. The constructor fills all
 * three collections with empty HashSets, so a new instance can be added to at once without null
 * checks, though the public setters can still replace them.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_PIN
    {
        public CM_PIN()
        {
            this.ADM_DEALER_ADDRESS = new HashSet<ADM_DEALER_ADDRESS>();
            this.CM_EMP_AD = new HashSet<CM_EMP_AD>();
            this.PROSPECT_ADDRESS = new HashSet<PROSPECT_ADDRESS>();
        }
    
        public int PIN_ID { get; set; }
        public string PINCODE { get; set; }
        public string PINDESC { get; set; }
        /// <summary>
        /// Nullable: a PIN row may carry no city id.
        /// </summary>
        public Nullable<int> CITY_ID { get; set; }
        public string LOCALITYCODE { get; set; }
        public string LOCALITYNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<ADM_DEALER_ADDRESS> ADM_DEALER_ADDRESS { get; set; }
        public virtual CM_CITY CM_CITY { get; set; }
        public virtual ICollection<CM_EMP_AD> CM_EMP_AD { get; set; }
        public virtual ICollection<PROSPECT_ADDRESS> PROSPECT_ADDRESS { get; set; }
    }
}
