/*
 * Holds one POS_HDR row keyed by POSID. It carries nullable employee, plant and FINACIALYEAR ids,
 * an ISACTIVE string and audit fields, and gathers its POS_DTL rows in a collection.
 */
using System;
using System.Collections.Generic;

namespace DataAccess.Model
{
    public partial class POS_HDR
    {
        public POS_HDR()
        {
            // The collection starts empty so rows can be added without a null check, but the
            // setter is public, so a caller can still replace it or set it to null.
            this.POS_DTL = new HashSet<POS_DTL>();
        }
    
        public int POSID { get; set; }
        public Nullable<int> EMPID { get; set; }
        public Nullable<int> FINACIALYEAR { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> PLANTID { get; set; }
    
        public virtual CM_EMP CM_EMP { get; set; }
        public virtual CM_PLANT CM_PLANT { get; set; }
        public virtual ICollection<POS_DTL> POS_DTL { get; set; }
    }
}
