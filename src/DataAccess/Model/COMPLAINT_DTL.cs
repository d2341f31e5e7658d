/*
 * Entity Framework entity for one part line of a complaint, tied to the complaint by COMPLAINTID
 * and to a part through PARTID and the virtual PA_PART reference. It holds invoice and claim
 * quantities, rate, value and ratings.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class COMPLAINT_DTL
    {
        public int CDTLID { get; set; }
        public int COMPLAINTID { get; set; }
        public int PARTID { get; set; }
        public int RATING { get; set; }
        public string REMARKS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<decimal> INV_QTY { get; set; }
        public Nullable<decimal> INV_RATE { get; set; }
        public Nullable<decimal> CLAIM_QTY { get; set; }
        /// <summary>
        /// CLAIM_VALUE is stored as given and is not computed here from CLAIM_QTY and INV_RATE.
        /// </summary>
        public Nullable<decimal> CLAIM_VALUE { get; set; }
        public Nullable<int> QUALITYRATING { get; set; }
        public Nullable<int> INVOICE_ID { get; set; }
    
        public virtual PA_PART PA_PART { get; set; }
    }
}
