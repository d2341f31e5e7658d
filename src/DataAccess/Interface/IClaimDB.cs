/*
 * Declares the claim data-access contract: claim reasons with their subcategory lists, claim
 * headers and details, invoiced parts per dealer, and SAP-related claim lookups and updates.
 * insertClaim and AddClaimReason each take a master object together with a list of child rows and
 * return a string, while the updates keyed by claim number return nothing.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessObject;
using System.Data;

namespace DataAccess.Interface
{
    public interface IClaimDB
    {
        List<ClaimReasonMaster> GetAllClaimReason(string status);

        ClaimReasonMaster GetClaimReasonBYId(int claimReasonId);

        List<ClaimReasonSubcategoryMaster> GetClaimSubCatDtlByClaimReasonId(int claimReasonId);

        List<ClaimHdrMaster> GetAllClaimByUserID(int userId);

        List<PartMaster> GetAllInvoicedPartByDealerId(int DealerId);

        /// <summary>
        /// Header, detail list and remarks are passed together in one call.
        /// </summary>
        string insertClaim(ClaimHdrMaster claimHdrMaster, List<ClaimDtlMaster> claimDtlMasterList, string remarks);

        List<ClaimDtlMaster> getClaimDetailByClaimId(int claimId);

        ClaimDtlMaster getClaimDetailByClaimDtlId(int claimdtlId);

        ClaimHdrMaster getClaimhdrByClaimId(int claimId);

        List<SubCategoryMaster> GetAllSubCategoryByFilterId(int UserAreaTypeId, string DataFor, string AreaId,int UserId);

        string AddClaimReason(ClaimReasonMaster master, List<ClaimReasonSubcategoryMaster> claimReasonSubcategoryMasterList);
        PartMaster GetPartByPartId(int partId);
        List<ClaimHdrMaster> GetClaimListApprovelBasedByUserId(int userId);
        bool IsClaimReasonNameAllow(string ReasonName, int ReasonId);
        List<SAPRejectionOrderDetailMaster> GetClaimDetailByClaimno(string ClaimNumber);
        /// <summary>
        /// Takes a DataTable of parts and returns a DataSet; ErrorMsg is passed by ref so a message
        /// can come back to the caller, and dataFor may be left out.
        /// </summary>
        DataSet GetClaimDtlByPartTable(DataTable parttbl, int dealerid, int prospecttypeId, ref string ErrorMsg, string dataFor = "");
        void UpdateCalimByClaimNumber(string ClaimNumber, string msg);

        //Update Claim Reason from Claim Settlement Screen.
        void UpdateCalimReason(ClaimReasonMaster claimReasonMaster);
        /// <summary>
        /// The filter is an int status, unlike GetAllClaimReason, which filters by a string status.
        /// </summary>
        List<ClaimHdrMaster> GetPendinClaimFromSAP(int status);
        List<ClaimReasonMaster> GetAllClaimReasonByPart(int partId);

        void UpdateClaimAttachmentPath(string claimNumber, string pathToSave);
        List<ClaimHdrMaster> GetAllClaimNotDraftAndPlantId(int plantId);
    }
}
