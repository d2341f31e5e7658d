/*
 * Pairs one claim reason with one subcategory, and all three ids are non-nullable ints that
 * default to 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ClaimReasonSubcategoryMaster
    {
        public int CLAIMSUBCATEGORYID { get; set; }
        public int CLAIMREASONID { get; set; }
        public int SUBCATEGORY_ID { get; set; }
    }
}
