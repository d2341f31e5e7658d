/*
 * Declares report queries that each return a DataSet, so callers read results as untyped tables
 * rather than business objects. Most take a ReportMaster that carries the filter values. A few
 * take plain ids instead.
 */
using System.Data;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IReportDB
    {
        DataSet GetReportByFilter(ReportMaster obj);

        DataSet GetComplaintListByFilter(ReportMaster obj);

        DataSet GetSaleOrderReportByFilter(ReportMaster obj);

        DataSet GetClaimReportByFilter(ReportMaster obj);
        /// <summary>
        /// Takes a claim id rather than a ReportMaster, so it returns the detail for one claim.
        /// </summary>
        DataSet GetClaimDtlByClaimId(int id);
        DataSet GetPendingOrderReportByFilter(ReportMaster obj);
        DataSet GetDispatchOrderReportByFilter(ReportMaster obj);
        DataSet GetDispatchOrderHDRByFilter(ReportMaster obj);

        /// <summary>
        /// Takes both a user id and a complaint id instead of a ReportMaster.
        /// </summary>
        DataSet GetComplaintReportData(int userId, int complaintId);
        DataSet GetAccountStatementReportByFilter(ReportMaster obj);
        DataSet GetAccountOutstandingReportByFilter(ReportMaster obj);
        DataSet GetBillWiseAgeingReportByFilter(ReportMaster obj);

        DataSet GetHitandMissSummaryReportByFilter(ReportMaster obj);

        DataSet GetCustomerComplaintReportByFilter(ReportMaster obj);

        DataSet GetComplaintStatusSummaryReportByFilter(ReportMaster obj);

        DataSet GetComplaintHitAndMissDetailReportByFilter(ReportMaster obj);

        DataSet GetComplaintStatusCaseZoneReportByFilter(ReportMaster obj);

        DataSet GetDailyTrackingReport(ReportMaster obj);

        DataSet GetSaleReturnClaimSummary(ReportMaster obj);
        DataSet GetRecivedRejectedWiseClaimSummary(ReportMaster obj);

        DataSet GetVolumeSchemeReportData(ReportMaster obj);

        DataSet GetDsrReportData(ReportMaster obj);

        /// <summary>
        /// This method and GetTravelCommanReportById take the same travel expense id, so both
        /// DataSets can be fetched for one record.
        /// </summary>
        DataSet GetTravelReportById(int trvexpId);
        DataSet GetTravelCommanReportById(int trvexpId);
        DataSet GetSchemePriceListReportData(ReportMaster obj);
    }
}
