/*
 * Gathers a user's employee details in one flat object: user and employee IDs plus code, name,
 * department, designation, plant code and contact fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class OfficialInfo
    {
        /// <summary>
        /// Both IDs are non-nullable and read 0 until set.
        /// </summary>
        public int USER_ID { get; set; }
        public int EMP_ID { get; set; }
        public string EMPCODE { get; set; }
        public string EMPNAME { get; set; }
        public string DEPARTMENTNAME { get; set; }
        public string DESIGNATIONNAME { get; set; }
        public string PLANTCODE { get; set; }
        public string EMAIL { get; set; }
        public string MOBILENUMBER { get; set; }
    }
}
