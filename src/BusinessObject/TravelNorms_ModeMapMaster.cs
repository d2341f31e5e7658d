/*
 * Pairs one TRAVELNORMSID with one TRAVELMODEID. Both are non-nullable ints, so a mapping whose
 * links were never set reads 0 for each rather than null.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TravelNorms_ModeMapMaster
    {
        public int TRAVELNORMS_MODEMAPID { get; set; }
        public int TRAVELNORMSID { get; set; }
        public int TRAVELMODEID { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    }
}
