namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class PA_PART
    {
        public PA_PART()
        {
            this.CLAIM_DTL = new HashSet<CLAIM_DTL>();
            this.INVOICE_DTL = new HashSet<INVOICE_DTL>();
            this.FOC_PART_DTL = new HashSet<FOC_PART_DTL>();
            // FOC_PART_DTL and FOC_PART_DTL1 share an element type but serve two separate
            // relationships; each set is filled independently.
            this.FOC_PART_DTL1 = new HashSet<FOC_PART_DTL>();
            this.FOC_PART_MAPPING = new HashSet<FOC_PART_MAPPING>();
            this.FOC_SCHEME_DTL = new HashSet<FOC_SCHEME_DTL>();
            this.PO_CART = new HashSet<PO_CART>();
            this.PO_DTL = new HashSet<PO_DTL>();
            this.COMPLAINT_DTL = new HashSet<COMPLAINT_DTL>();
        }
        
        public int PART_ID { get; set; }
        /// <summary>
        /// A non-nullable int, so a part whose family is never set carries 0.
        /// </summary>
        public int PARTFAMILY_ID { get; set; }
        public Nullable<int> PLANT_ID { get; set; }
        public string PARTNUMBER { get; set; }
        public string PARTDESCRIPTION { get; set; }
        public string SAP_PARTNUMBER { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue, unlike the nullable
        /// MODIFIEDDATE.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        /// <summary>
        /// Nullable decimal, so no stock value recorded is distinct from a stock of 0.
        /// </summary>
        public Nullable<decimal> CURRENTSTOCK { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> DISCOUNTAMOUNT { get; set; }
        /// <summary>
        /// STD_PACK is a nullable quantity and ISSTDPACKAPPLICABLE a separate string flag; this
        /// class does not tie one to the other.
        /// </summary>
        public Nullable<decimal> STD_PACK { get; set; }
        public string ISSTDPACKAPPLICABLE { get; set; }
        /// <summary>
        /// FROM_DATE and TO_DATE are both optional, and nothing here checks their order.
        /// </summary>
        public Nullable<System.DateTime> FROM_DATE { get; set; }
        public Nullable<System.DateTime> TO_DATE { get; set; }
        public Nullable<int> OEM_ID { get; set; }
        public Nullable<int> VEHICLETYPE_ID { get; set; }
        public string BOXPACK { get; set; }
        public string MATERIALTYPE { get; set; }
        public Nullable<int> UOM_ID { get; set; }
        public string HSNCODE { get; set; }
        public string ISFEEDBACKAPPLICABLE { get; set; }
        public Nullable<int> CATEGORYID { get; set; }
        public Nullable<int> SUBCATEGORYID { get; set; }
        public Nullable<int> SEGMENTID { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
        public Nullable<decimal> MOVINGAVGPRICE { get; set; }
        public string VALUATIONCLASS { get; set; }
        public string PRICECONTROLINDICATOR { get; set; }
        public Nullable<decimal> GSTRATE { get; set; }
        /// <summary>
        /// Unlike the other amounts this decimal is non-nullable, so a new part reads 0 until it is
        /// set.
        /// </summary>
        public decimal MOQ { get; set; }
        public string NPD_YEAR { get; set; }
    
        public virtual ICollection<CLAIM_DTL> CLAIM_DTL { get; set; }
        public virtual ICollection<INVOICE_DTL> INVOICE_DTL { get; set; }
        public virtual ICollection<FOC_PART_DTL> FOC_PART_DTL { get; set; }
        public virtual ICollection<FOC_PART_DTL> FOC_PART_DTL1 { get; set; }
        public virtual ICollection<FOC_PART_MAPPING> FOC_PART_MAPPING { get; set; }
        public virtual ICollection<FOC_SCHEME_DTL> FOC_SCHEME_DTL { get; set; }
        public virtual ICollection<PO_CART> PO_CART { get; set; }
        public virtual ICollection<PO_DTL> PO_DTL { get; set; }
        public virtual ICollection<COMPLAINT_DTL> COMPLAINT_DTL { get; set; }
    }
}
