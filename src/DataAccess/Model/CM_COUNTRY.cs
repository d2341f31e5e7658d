/*
 * Describes a country with code, name, description, flag and stamps, and holds CM_STATE,
 * CM_TERRITORY and CM_ZONE collections.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_COUNTRY
    {
        /// <summary>
        /// Each collection starts as an empty HashSet. A new country can therefore take states,
        /// territories or zones through Add at once, and counting them gives 0 rather than an
        /// exception.
        /// </summary>
        public CM_COUNTRY()
        {
            this.CM_STATE = new HashSet<CM_STATE>();
            this.CM_TERRITORY = new HashSet<CM_TERRITORY>();
            this.CM_ZONE = new HashSet<CM_ZONE>();
        }
    
        public int COUNTRY_ID { get; set; }
        public string COUNTRYCODE { get; set; }
        public string COUNTRYNAME { get; set; }
        public string COUNTRYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<CM_STATE> CM_STATE { get; set; }
        public virtual ICollection<CM_TERRITORY> CM_TERRITORY { get; set; }
        public virtual ICollection<CM_ZONE> CM_ZONE { get; set; }
    }
}
