/*
 * Holds one address of a dealer with landmark, pin and city, contact person, mobile, phone, email,
 * default flag, birth date and MAINDEALERCODE.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DealerAddressMaster
    {
        public int DEALER_ADDRESS_ID { get; set; }
        public Nullable<int> DEALER_ID { get; set; }
        public string DEALERADDRESS1 { get; set; }
        public string DEALERADDRESS2 { get; set; }
        public string LANDMARK { get; set; }
        /// <summary>
        /// PIN_ID and CITY_ID are non-nullable and read 0 until set, while DEALER_ID is nullable.
        /// </summary>
        public int PIN_ID { get; set; }
        public int CITY_ID { get; set; }
        public string CONTACTPERSON { get; set; }
        public string MOBILENO { get; set; }
        public Nullable<decimal> PHONENO { get; set; }
        public string EMAIL { get; set; }
        public string IS_DEFAULT { get; set; }
        public Nullable<System.DateTime> BIRTHDATE { get; set; }
        public string MAINDEALERCODE { get; set; }
    }
}
