/*
 * Entity Framework entity for a FOC scheme header: number, name, a FROMDATE to TODATE range,
 * status and approval status ints, plant and a string ISACTIVE flag. Six virtual collections hang
 * off it. FOC_PART_DTL, FOC_PART_MAPPING, FOC_SCHEME_DTL and FOC_SCHEME_STATUSLOG each carry a
 * FOCSCHEMEID and a FOC_SCHEME_HDR reference back to it.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    
    public class FOC_SCHEME_HDR
    {
        /// <summary>
        /// All six collections start empty, so children can be added to a new scheme without null
        /// checks.
        /// </summary>
        public FOC_SCHEME_HDR()
        {
            this.FOC_DEALER_GROUP = new HashSet<FOC_DEALER_GROUP>();
            this.FOC_DEALER_MAPPING = new HashSet<FOC_DEALER_MAPPING>();
            this.FOC_PART_DTL = new HashSet<FOC_PART_DTL>();
            this.FOC_PART_MAPPING = new HashSet<FOC_PART_MAPPING>();
            this.FOC_SCHEME_DTL = new HashSet<FOC_SCHEME_DTL>();
            this.FOC_SCHEME_STATUSLOG = new HashSet<FOC_SCHEME_STATUSLOG>();
        }
    
        public int FOCSCHEMEID { get; set; }
        public string SCHEMENO { get; set; }
        public string SCHEMENAME { get; set; }
        public Nullable<System.DateTime> FROMDATE { get; set; }
        public Nullable<System.DateTime> TODATE { get; set; }
        /// <summary>
        /// FROMDATE and TODATE are both optional, so a scheme may have an open range; nothing here
        /// checks their order.
        /// </summary>
        public Nullable<int> STATUS { get; set; }
        public Nullable<int> APPROVE_STATUS { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
    
        public virtual ICollection<FOC_DEALER_GROUP> FOC_DEALER_GROUP { get; set; }
        public virtual ICollection<FOC_DEALER_MAPPING> FOC_DEALER_MAPPING { get; set; }
        public virtual ICollection<FOC_PART_DTL> FOC_PART_DTL { get; set; }
        public virtual ICollection<FOC_PART_MAPPING> FOC_PART_MAPPING { get; set; }
        public virtual ICollection<FOC_SCHEME_DTL> FOC_SCHEME_DTL { get; set; }
        public virtual ICollection<FOC_SCHEME_STATUSLOG> FOC_SCHEME_STATUSLOG { get; set; }
    }
}
