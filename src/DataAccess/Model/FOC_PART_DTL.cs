/*
 * Entity Framework entity for one part line of a PO_HDR under a FOC_SCHEME_HDR. It holds a main
 * part with its quantity and a second part with quantity and discount quantity.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_PART_DTL
    {
        public int FOCPARTDTLID { get; set; }
        public int POHDRID { get; set; }
        public int FOCSCHEMEID { get; set; }
        public int MAINPARTID { get; set; }
        public int MAINPARTQTY { get; set; }
        public int FOCPARTID { get; set; }
        public int FOCPARTQTY { get; set; }
        public int FOCDISCOUNTPARTQTY { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// CREATEDDATE is not nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
    
        public virtual FOC_SCHEME_HDR FOC_SCHEME_HDR { get; set; }
        /// <summary>
        /// Two references to PA_PART sit beside the two part ids, MAINPARTID and FOCPARTID.
        /// </summary>
        public virtual PA_PART PA_PART { get; set; }
        public virtual PA_PART PA_PART1 { get; set; }
        public virtual PO_HDR PO_HDR { get; set; }
    }
}
