/*
 * Entity Framework entity copying the columns of FOC_PART_DTL. It adds its own FOCPARTDTLLOGID, a
 * LOGDATE and an optional FOCPARTDTLID, and has no navigation references.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_PART_DTL_LOG
    {
        public int FOCPARTDTLLOGID { get; set; }
        public Nullable<int> FOCPARTDTLID { get; set; }
        public int POHDRID { get; set; }
        public int FOCSCHEMEID { get; set; }
        public int MAINPARTID { get; set; }
        public int MAINPARTQTY { get; set; }
        public int FOCPARTID { get; set; }
        public int FOCPARTQTY { get; set; }
        public int FOCDISCOUNTPARTQTY { get; set; }
        public string CREATEDBY { get; set; }
        public System.DateTime CREATEDDATE { get; set; }
        public Nullable<System.DateTime> LOGDATE { get; set; }
    }
}
