/*
 * Records one approval entry with approver, claim, date and remarks, all optional except ID; it
 * declares no navigation properties.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class CLAIM_APPROVAL
    {
        public CLAIM_APPROVAL()
        {
        }
    
        public int ID { get; set; }
        public Nullable<int> APPROVERID { get; set; }
        public Nullable<int> CLAIMID { get; set; }
        public Nullable<System.DateTime> APPROVEDATE { get; set; }
        public string REMARKS { get; set; }
    }
}
