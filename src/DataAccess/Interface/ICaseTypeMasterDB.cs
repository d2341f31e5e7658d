/*
 * Declares one data-access contract covering case types and their zone, category and employee
 * mappings, complaints with their details, attachments and approval history, and invoice and
 * complaint type lookups. Every member exchanges BusinessObject entities or plain keys. Zone and
 * employee mapping calls take a revision number alongside the case type id, and the category
 * mapping call does not. Temporary complaint attachments are saved as a whole
 * TempComplaintAttatchmentMaster but are read and deleted by the trio of user id, dealer id and
 * part id.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface ICaseTypeMasterDB
    {
        //CaseTypeMaster
        List<CaseTypeMaster> GetAllCaseType();
        List<CaseTypeMaster> GetAllCaseTypeByStatus(string status);
        void AddCaseType(CaseTypeMaster casetypemaster);
        void UpdateCaseType(CaseTypeMaster casetype);
        CaseTypeMaster GetByCaseTypeId(int CaseTypeId);
        /// <summary>
        /// Besides the name, the existence check receives approval days and a plant id, so a caller
        /// must supply all three values.
        /// </summary>
        bool IsCaseTypeNameExist(string casetypename, int approvaldays, int plantId);
        /// <summary>
        /// Get All CaseType List with CaseType - Department Relation.
        /// </summary>
        /// <returns></returns>
        List<CaseTypeMaster> GetAllCaseTypeDeptRelationList(int userId);
        /// <summary>
        /// Add CaseType - Department Relation.
        /// </summary>
        /// <param name="CaseTypeZoneMappingMaster"></param>
        /// <param name="CaseTypeEmpMappingMaster"></param>
        void AddCaseRelation(List<CaseType_ZoneMappingMaster> CaseTypeZoneMappingMaster, List<CaseType_EmpMappingMaster> CaseTypeEmpMappingMaster);
        //CaseType_ZoneMappingMaster
        List<CaseType_ZoneMappingMaster> GetZoneMappingByCaseTypeId(int CaseTypeId, int Revision);        
        //CaseType_CategoryMappingMaster
        List<CaseType_CategoryMappingMaster> GetCategoryMappingByCaseTypeId(int CaseTypeId);
        /// <summary>
        /// Like GetZoneMappingByCaseTypeId, this lookup needs the revision as well as the case type
        /// id.
        /// </summary>
        List<CaseType_EmpMappingMaster> GetEmpMappingByCaseTypeId(int CaseTypeId, int Revision);
        List<Complaint_HDRMaster> GetAllComplaint(int UserId);
        List<ComplaintTypeMaster> GetAllComplaintTypeByStatus(string status);
        List<CaseTypeMaster> GetAllCaseTypeByComplaintTypeId(int ComplaintTypeId);
        /// <summary>
        /// This overload differs from the one above only by the extra plantId argument.
        /// </summary>
        List<CaseTypeMaster> GetAllCaseTypeByComplaintTypeId(int ComplaintTypeId, int plantId);
        List<Invoice_HDRMaster> GetAllInvoiceList();
        /// <summary>
        /// The action name, approval value, remark and nullable approve flag travel with the header
        /// and detail list in one call, and the result comes back as a string.
        /// </summary>
        string AddComplaint(string ActionName, Complaint_HDRMaster COMPLAINTHDR, List<Complaint_DTLMaster> COMPLAINTDTL, int User_Id, decimal ApproveValue, string ApprovalRemark, int? IsApproveBtn);        
        Complaint_HDRMaster GetComplaintHDRMasterByComplaintId(int ComplaintId);
        Complaint_HDRMaster GetComplaintHDRMasterByComplaintIdNew(int ComplaintId);
        List<Complaint_DTL_AttachmentMaster> GetAllComplaintAttatchmentByComplaintId(int ComplaintId);
        List<Complaint_DTLMaster> GetAllComplaintDTLMasterByComplaintId(int ComplaintId);
        List<Complaint_HDRMaster> GetAllComplaintApprovalList(int UserId, int ScreenNo);
        List<Complaint_ApprovalMaster> GetComplaintDTLHistoryByComplaintId(int ComplaintId);
        List<Complaint_DTL_AttachmentMaster> GetComplaintDTLAttachmentByCDTLId(int CdtlId);
        ComplaintTypeMaster GetByComplainTypeId(int ComplaintId);
        List<CaseTypeMaster> GetAllCaseTypewithApprovalDaysByComplaintTypeId(int ComplaintTypeId, string status);
        List<CaseTypeMaster> GetAllCaseTypewithApprovalDaysByComplaintTypeIdPlantId(int ComplaintTypeId, int plantid, string status);
        /// <summary>
        /// Zone ids arrive as one string rather than a list, and the answer is a string, not a
        /// bool.
        /// </summary>
        string IsZoneExistByCaseTypeId(string ZoneIds, int CaseTypeId, int Revision);
        /// <summary>
        /// Takes the same case type id and revision pair as the mapping lookups.
        /// </summary>
        void DeleteCaseRelation(int CaseTypeId, int Revision);
        void DeleteComplaint(int complaintId);
        bool IsComplaintApprovalExsist(int CaseTypeId, int CustomerId, int CustomerTypeId);
        /// <summary>
        /// A part attachment is identified by part id, complaint id and image path together.
        /// </summary>
        void DeletePartAttatchment(int PARTID, int COMPLAINTID, string IMAGEPATH);
        void DeleteMainAttatchment(int COMPLAINTID);
        void SaveComplaintAttatchment(TempComplaintAttatchmentMaster master);
        TempComplaintAttatchmentMaster GetComplaintTempAttatchment(int userId, int dealerId, int partId);
        /// <summary>
        /// Has exactly the same parameter list and string result as AddComplaint.
        /// </summary>
        string AddAppComplaint(string ActionName, Complaint_HDRMaster COMPLAINTHDR, List<Complaint_DTLMaster> COMPLAINTDTL, int User_Id, decimal ApproveValue, string ApprovalRemark, int? IsApproveBtn);
        void DeleteComplaintTempAttatchment(int userId, int dealerId, int partId);
    }
}
