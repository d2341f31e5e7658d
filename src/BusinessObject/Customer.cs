/*
 * Holds one customer's code, name, prospect type, city id and name, mobile number and email.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Customer
    {
        public int CUSTOMER_ID { get; set; }
        public string CUSTOMERCODE { get; set; }
        public string CUSTOMERNAME { get; set; }
        public Nullable<int> PROSPECTTYPE_ID { get; set; }
        public Nullable<int> CITY_ID { get; set; }
        public string CITYNAME { get; set; }
        /// <summary>
        /// MOBILENO and EMAIL are plain strings with no format check.
        /// </summary>
        public string MOBILENO { get; set; }
        public string EMAIL { get; set; }
    }
}
