/*
 * Describes a city with code, name, description and flag; optional DISTRICT_ID and CITYCLASS_ID;
 * eight related collections; and one MST_CITYCLASS reference. The constructor fills each
 * collection with an empty HashSet. MST_CITYCLASS gets no initializer and stays null until set.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_CITY
    {
        /// <summary>
        /// Creating all eight sets up front lets a caller add, say, a DSR_DTL row to a new city
        /// without first checking for null.
        /// </summary>
        public CM_CITY()
        {
            this.ADM_DEALER_ADDRESS = new HashSet<ADM_DEALER_ADDRESS>();
            this.ADM_USER_AREA = new HashSet<ADM_USER_AREA>();
            this.CM_PIN = new HashSet<CM_PIN>();
            this.COMPLAINT_HDR = new HashSet<COMPLAINT_HDR>();
            this.DSR_DTL = new HashSet<DSR_DTL>();
            this.DSR_PLANEDCITIES = new HashSet<DSR_PLANEDCITIES>();
            this.PROSPECT_ADDRESS = new HashSet<PROSPECT_ADDRESS>();
            this.TRAVEL_LODGING = new HashSet<TRAVEL_LODGING>();
        }
    
        public int CITY_ID { get; set; }
        public string CITYCODE { get; set; }
        public string CITYNAME { get; set; }
        public string CITYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public Nullable<int> DISTRICT_ID { get; set; }
        /// <summary>
        /// CITYCLASS_ID and the MST_CITYCLASS reference are separate properties, and setting one
        /// does not change the other within this class.
        /// </summary>
        public Nullable<int> CITYCLASS_ID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<ADM_DEALER_ADDRESS> ADM_DEALER_ADDRESS { get; set; }
        public virtual ICollection<ADM_USER_AREA> ADM_USER_AREA { get; set; }
        public virtual ICollection<CM_PIN> CM_PIN { get; set; }
        public virtual ICollection<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
        public virtual ICollection<DSR_DTL> DSR_DTL { get; set; }
        public virtual ICollection<DSR_PLANEDCITIES> DSR_PLANEDCITIES { get; set; }
        public virtual MST_CITYCLASS MST_CITYCLASS { get; set; }
        public virtual ICollection<PROSPECT_ADDRESS> PROSPECT_ADDRESS { get; set; }
        public virtual ICollection<TRAVEL_LODGING> TRAVEL_LODGING { get; set; }
    }
}
