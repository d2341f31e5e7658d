/*
 * Holds up to two image names for a part, a user and a dealer, each id nullable, under an integer
 * Id.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TempComplaintAttatchmentMaster
    {
        public int Id { get; set; }
        public Nullable<int> PartId { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<int> DealerId { get; set; }
        public string ImageName1 { get; set; }
        public string ImageName2 { get; set; }
    }
}
