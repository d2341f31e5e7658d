/*
 * Holds one territory with code, name, description, audit fields and country, plus a selected
 * state id and three lists of district data.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class TerritoryMaster
    {
        public int TERRITORY_ID { get; set; }
        public string TERRITORYCODE { get; set; }
        public string TERRITORYNAME { get; set; }
        public string TERRITORYDESC { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> COUNTRY_ID { get; set; }
        public Nullable<int> SelectedStateId { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// Selected district ids are strings here while TerritoryDistrictMaster.DISTRICT_ID is a
        /// nullable int, so matching them needs a conversion; all three lists are null until
        /// assigned.
        /// </summary>
        public List<string> selectedDistrictIdList { get; set; }
        public List<TerritoryDistrictMaster> TerritoryDistrictList { get; set; }
        public List<TerritoryDistrictMaster> SelectedTerritoryDistrictMasterList { get; set; }
    }
}
