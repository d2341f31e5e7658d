/*
 * Declares travel norm persistence: a header with detail rows and travel mode mappings is added in
 * one call that returns a string. Readers return each list by norm id.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ITravelNormsDB
    {
        List<TravelNormsHDRMaster> GetAllTravelNorms();

        string AddTravelNorm(TravelNormsHDRMaster TravelNormHDRMaster, List<TravelNormsDTLMaster> TravelNormDTLMaster, List<TravelNorms_ModeMapMaster> TravelNormModeMapMaster);

        /// <summary>
        /// Filters components by status text, a city-class flag passed as a string, and a norm id.
        /// </summary>
        List<TravelComponentMaster> GetAllTravelComponetByStatus(string status, string IsCityClassComp, int TravelNormId);

        TravelNormsHDRMaster GetByTravelNormId(int TravelNormId);

        List<TravelNormsDTLMaster> GetAllTravelNormsDTLByTravelNormId(int TravelNormId);

        List<TravelNorms_ModeMapMaster> GetAllTravelNormsModeMapByTravelNormId(int TravelNorId);

        /// <summary>
        /// Also takes the city-class flag as a string, but returns components by norm id without a
        /// status filter.
        /// </summary>
        List<TravelComponentMaster> GetAllNotCityClassTravelCompByTravelNormId(int TravelNormId, string IsCityClass);

        void DeleteTravelNorms(int Id);
    }
}
