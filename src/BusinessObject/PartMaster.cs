/*
 * Holds one part's full record as plain settable properties with no logic: identity and numbers,
 * family, plant, category and segment links, stock and price figures, pack and validity settings,
 * tax and valuation fields, and audit and sync timestamps.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class PartMaster
    {
        public int PART_ID { get; set; }
        /// <summary>
        /// Non-nullable family link that reads 0 until set, unlike the nullable plant, OEM and
        /// category IDs below.
        /// </summary>
        public int PARTFAMILY_ID { get; set; }
        public Nullable<int> PLANT_ID { get; set; }
        public string PARTNUMBER { get; set; }
        public string PARTDESCRIPTION { get; set; }
        public string SAP_PARTNUMBER { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue on a new instance.
        /// </summary>
        public System.DateTime CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<decimal> CURRENTSTOCK { get; set; }
        public Nullable<decimal> MRP { get; set; }
        public Nullable<decimal> DISCOUNTAMOUNT { get; set; }
        public Nullable<decimal> STD_PACK { get; set; }
        /// <summary>
        /// Applicability flags are strings, like ISACTIVE.
        /// </summary>
        public string ISSTDPACKAPPLICABLE { get; set; }
        /// <summary>
        /// Both ends of the date range are nullable, and nothing here checks their order.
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
        /// A non-nullable decimal, so an unset MOQ reads 0 rather than null like the other amounts.
        /// </summary>
        public decimal MOQ { get; set; }
        public string NPD_YEAR { get; set; }
    }
}
