/*
 * Declares travel mode persistence, plus a separate header-and-detail mapping for travel approval
 * by designation.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface ITravelModeDB
    {
        void Insert(TravelModeMaster travelModeMaster);

        void Update(TravelModeMaster travelModeMaster);

        TravelModeMaster GetByTravelModeId(int travelModeId);

        List<TravelModeMaster> GetAllTravelMode();

        /// <summary>
        /// Takes the name together with a travel mode id and answers with a bool.
        /// </summary>
        bool IsTravelModeNameAllow(string travelModeName, int travelModeId);

        List<TravelModeMaster> GetAllTravelModeByStatus(string status);

        /// <summary>
        /// Takes the mapping header and its detail list in one call.
        /// </summary>
        void AddTravelApprovalDegignationMapping(TravelApprovalHdrMaster travelApprovalHdrMaster, List<TravelApprovalDtlMaster> travelApprovalDtlMasterList);

        List<TravelApprovalHdrMaster> GetAllTravelApprovalDegignationMapping();

        TravelApprovalHdrMaster GetTravelApprovalDegignationMappingById(int id);

        void DeleteTravelApprovalDesignationMapping(int id);

        /// <summary>
        /// Takes the same kind of int id as DeleteTravelApprovalDesignationMapping and
        /// GetTravelApprovalDegignationMappingById.
        /// </summary>
        bool IsMappingExist(int id);
    }
}
