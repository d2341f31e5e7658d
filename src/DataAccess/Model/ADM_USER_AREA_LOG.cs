/*
 * Holds the fields of ADM_USER_AREA plus LOGDATE, with USER_AREA_ID nullable so a log row need not
 * point at an area row, and no navigation properties.
 */
namespace DataAccess.Model
{
    using System;
    
    public partial class ADM_USER_AREA_LOG
    {
        public ADM_USER_AREA_LOG()
        {
        }
    
        public int USER_AREALOG_ID { get; set; }
        public Nullable<int> USER_AREA_ID { get; set; }
        public int CITY_ID { get; set; }
        public int USER_ID { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<System.DateTime> LOGDATE { get; set; }
    }
}
