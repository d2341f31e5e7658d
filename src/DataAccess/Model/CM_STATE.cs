/*
 * Models a state with code, name and description, an optional country reference and the districts
 * beneath it. The constructor starts CM_DISTRICT as an empty HashSet, so districts can be added to
 * a new state directly.
 */
namespace DataAccess.Model {
    using System;
    using System.Collections.Generic;
    
    public partial class CM_STATE
    {
        public CM_STATE()
        {
            this.CM_DISTRICT = new HashSet<CM_DISTRICT>();
        }
    
        public int STATE_ID { get; set; }
        public string STATECODE { get; set; }
        public string STATENAME { get; set; }
        public string STATEDESC { get; set; }
        public string ISACTIVE { get; set; }
        /// <summary>
        /// Nullable: a state may carry no country id.
        /// </summary>
        public Nullable<int> COUNTRY_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual CM_COUNTRY CM_COUNTRY { get; set; }
        public virtual ICollection<CM_DISTRICT> CM_DISTRICT { get; set; }
    }
}
