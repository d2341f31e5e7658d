/*
 * Has the same property names and types as TRAVEL_OTHER_DTL, only in a different order, so values
 * can be copied between the two property by property.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class TRAVEL_OTHER_TEMP
    {
        public int TRAVELOTHERDTLID { get; set; }
        public Nullable<int> OTHERID { get; set; }
        public Nullable<int> ACCOUNTID { get; set; }
        public Nullable<decimal> AMOUNT { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        public Nullable<int> USERID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
