/*
 * Declares travel expense persistence around a TravelExpHDRMaster header. Its tiffin, lodging,
 * other, fare and detail lists are read separately by expense id. It also covers approval records
 * per level, normed values, attachments, and DSR detail lookups over a user and an optional date
 * range.
 */
using BusinessObject;
using System;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface ITravelExpenseDB
    {
        List<TravelExpHDRMaster> GetTravelExpenseByUserId(int userId);

        /// <summary>
        /// Both dates are nullable, so a caller may leave either bound unset.
        /// </summary>
        List<DSR_DTLMaster> GetApprovedDSRDTLByUserId(int userId, Nullable<DateTime> fromdate, Nullable<DateTime> todate);

        string InsertTravelExpenses(TravelExpHDRMaster travelExpHDRMaster);

        TravelExpHDRMaster GetByTravelExpId(int travelExpId);

        List<TravelTiffinMaster> GetTiffinExpBytrvlexpId(int trvlexpId);

        List<TravelLodgingMaster> GetLodgingExpBytrvlexpId(int trvlexpId);

        List<TravelOtherMaster> GetOtherExpBytrvlexpId(int trvlexpId);

        List<TravelExpDetailMaster> GetTravelExpBytrvlexpId(int trvlexpId);

        List<TravelFareMaster> GetFareBytrvlexpId(int trvlexpId);

        List<DSR_DTLMaster> GetTravelExpDSRDTLByUserId(int userId, Nullable<DateTime> fromdate, Nullable<DateTime> todate);

        /// <summary>
        /// Takes an approval level with the expense id and returns one record, while
        /// GetTravelApprovalList returns every record for the expense.
        /// </summary>
        TravelExpApprovalMaster GetApprovalBytrvlexpId(int trvlexpId, int level);

        List<TravelExpApprovalMaster> GetTravelApprovalList(int trvlexpId);

        List<TravelExpNormedValMaster> GetTravelNormedValue(int trvlexpId, int userId);

        TravelExpNormedValMaster GetAllowNormedValue(int trvlexpId, int userId);

        List<DSR_DTLMaster> GetTravelExpById(int userId, int trvlexpId);

        /// <summary>
        /// Takes the detail rows as an XML string, with the date and user fields also as strings,
        /// and returns a string result.
        /// </summary>
        string InsertOtherDtl(string dtlxml, string othrdate, string usercode, string createdBy);

        List<TravelOtherMaster> TravelOtherExpBytravelCode(string trvlExpCode);

        string InsertUpdateOtherDTL(int otherExpId, int UserId, DateTime ExpDate);

        List<TravelOtherDTLMaster> GetOtherDTLByDate(DateTime ExpDate, int UserId);

        /// <summary>
        /// Unlike GetApprovedDSRDTLByUserId, this also takes a travel expense id.
        /// </summary>
        List<DSR_DTLMaster> GetDSRDTLByUserId(int userId, Nullable<DateTime> fromdate, Nullable<DateTime> todate, int trvlexpId);

        string IsTravelDateExist(int UserId, DateTime FromDate);

        List<TravelModeMaster> GetNormDTLById(int UserId);

        void AddTravelAttechment(TravelAttechmentMaster travelAttechment);

        /// <summary>
        /// Takes a travel expense id rather than an attachment id.
        /// </summary>
        void DeleteTravelAttechment(int trvlexpid);

        List<TravelAttechmentMaster> GetTravelAttechmentList(int trvlexpId);
    }
}
