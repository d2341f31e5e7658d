/*
 * Declares territory persistence and lookups by state and by country, plus reads of the district
 * rows tied to a territory.
 */
using System.Collections.Generic;
using BusinessObject;


namespace DataAccess.Interface
{
    public interface ITerritoryDB
    {
        void Insert(TerritoryMaster territorymaster);

        void Update(TerritoryMaster territorymaster);

        TerritoryMaster GetByTerritoryId(int territory_id);

        List<TerritoryMaster> GetAllTerritory();

        List<TerritoryMaster> GetTerritoryList();

        /// <summary>
        /// Takes the name together with a territory id and answers with a bool.
        /// </summary>
        bool IsTerritoryNameAllow(string territoryName, int territoryId);

        List<TerritoryMaster> GetAllTerritoryByStateId(int stateId);

        List<TerritoryMaster> GetAllTerritoryByCountryId(int CountryId);

        List<TerritoryDistrictMaster> GetTerritoryDistrictByTerritoryId(int TerritoryId);

        /// <summary>
        /// Returns DistrictMaster rather than TerritoryDistrictMaster, and is keyed by a country id
        /// rather than a territory id.
        /// </summary>
        List<DistrictMaster> GetDistrictByCountryIdNotInExistingTerritory(int countryId);
    }
}
