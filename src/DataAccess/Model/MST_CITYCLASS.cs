/*
 * Represents a city class with its code, name, description, active flag and audit fields, and two
 * collections of related CM_CITY and TRAVELNORMS_DTL entities. The constructor creates both
 * collections, so they exist before any caller adds to them.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class MST_CITYCLASS
    {
        public MST_CITYCLASS()
        {
            // A HashSet ignores a second Add of an element equal to one it already holds.
            this.CM_CITY = new HashSet<CM_CITY>();
            this.TRAVELNORMS_DTL = new HashSet<TRAVELNORMS_DTL>();
        }
        
        public int CITYCLASS_ID { get; set; }
        public string CLASSCODE { get; set; }
        public string CLASSNAME { get; set; }
        public string CLASSDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        /// <summary>
        /// Virtual, so a derived type can override these collection properties.
        /// </summary>
        public virtual ICollection<CM_CITY> CM_CITY { get; set; }
        public virtual ICollection<TRAVELNORMS_DTL> TRAVELNORMS_DTL { get; set; }
    }
}
