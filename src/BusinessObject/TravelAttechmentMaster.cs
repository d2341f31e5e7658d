/*
 * Records one file name attached to a travel expense through TRVLEXPID, with the creator's id and
 * the creation date.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelAttechmentMaster
    {
        public int ID { get; set; }
        public Nullable<int> TRVLEXPID { get; set; }
        public string FILENAME { get; set; }
        public Nullable<int> CREATEDID { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
    }
}
