/*
 * Links a district to a territory, with both ids nullable, and carries a TerritoryDistrictName
 * text alongside.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TerritoryDistrictMaster
    {
        public int TERRITORY_DISTRICT_ID { get; set; }
        public Nullable<int> DISTRICT_ID { get; set; }
        public Nullable<int> TERRITORY_ID { get; set; }
        public string TerritoryDistrictName { get; set; }
    }
}
