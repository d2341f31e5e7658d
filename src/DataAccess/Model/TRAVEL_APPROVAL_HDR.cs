/*
 * Heads an approval chain for one designation, with an active flag and audit fields, and owns its
 * detail steps.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class TRAVEL_APPROVAL_HDR
    {
        public TRAVEL_APPROVAL_HDR()
        {
            // The steps start empty. A HashSet keeps no order, so only APPROVALLEVEL on each step
            // records a step's level.
            this.TRAVEL_APPROVAL_DTL = new HashSet<TRAVEL_APPROVAL_DTL>();
        }
    
        public int TVLAPPROVALID { get; set; }
        public Nullable<int> DESIGNATIONID { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
        public string CREATED_BY { get; set; }
        public Nullable<System.DateTime> MODIFIED_DATE { get; set; }
        public string MODIFIED_BY { get; set; }
    
        public virtual ICollection<TRAVEL_APPROVAL_DTL> TRAVEL_APPROVAL_DTL { get; set; }
    }
}
