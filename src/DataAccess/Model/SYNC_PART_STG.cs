/*
 * Holds one staging row of part data. Unlike SYNC_INVOICE_STG, it types some values: MRP,
 * STANDARPACKING and VALUATIONCLASS are nullable decimals, and the created, changed and sync dates
 * are nullable DateTimes. Everything else stays a string, including MOVINGAVGPRICE and GSTRate.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class SYNC_PART_STG
    {
        public int ID { get; set; }
        public string PLANT { get; set; }
        public string PARTFAMILY { get; set; }
        public string MATERIALCODE { get; set; }
        public string DESCRIPTION { get; set; }
        public string HSNCODE { get; set; }
        public string OLDMATERIALNO { get; set; }
        public Nullable<decimal> MRP { get; set; }
        /// <summary>
        /// STANDARPACK is a string and STANDARPACKING on the next line is a decimal; the names are
        /// close, so check which one a caller reads or writes.
        /// </summary>
        public string STANDARPACK { get; set; }
        public Nullable<decimal> STANDARPACKING { get; set; }
        public string CATOEM { get; set; }
        public string CATSEGMENT { get; set; }
        public string CATSUBSEGMENT { get; set; }
        public string CATPRODUCT { get; set; }
        public string CATPRODUCTSUBCATEGORY { get; set; }
        public string MATERIALTYPE { get; set; }
        public string MOVINGAVGPRICE { get; set; }
        public Nullable<decimal> VALUATIONCLASS { get; set; }
        public string PRICECONTROLINDICATOR { get; set; }
        public string BASEDUNITMEASURMENT { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CHANGEBY { get; set; }
        public Nullable<System.DateTime> CHANGEDDATE { get; set; }
        public Nullable<System.DateTime> SYNCDATE { get; set; }
        /// <summary>
        /// A string flag, as in SYNC_INVOICE_STG.
        /// </summary>
        public string ISSYNC { get; set; }
        /// <summary>
        /// These later properties mix their casing (Organization, GSTRate, DeletionFlag) among
        /// upper-case names, so code that maps fields by name must match them exactly as written.
        /// </summary>
        public string Organization { get; set; }
        public string GSTRate { get; set; }
        public string DeletionFlag { get; set; }
        public string VEHICLETYPECODE { get; set; }
        public string OEMCODE { get; set; }
        public string SUBCATEGORYCODE { get; set; }
        public string SUBSEGMENTCODE { get; set; }
    }
}
