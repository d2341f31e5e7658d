/*
 * Entity Framework entity copying the FOC_PART_MAPPING columns, with its own MAPPINGLOGID and a
 * LOGDATE that, unlike the copied fields, is not nullable.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data.Entity;
    
    public class FOC_PART_MAPPING_LOG
    {
        public int MAPPINGLOGID { get; set; }
        public Nullable<int> MAPPINGID { get; set; }
        public Nullable<int> FOCSCHEMEID { get; set; }
        public Nullable<int> FOCPARTID { get; set; }
        public Nullable<int> FOCPARTQTY { get; set; }
        public Nullable<int> REVISIONNO { get; set; }
        public System.DateTime LOGDATE { get; set; }
    }
}
