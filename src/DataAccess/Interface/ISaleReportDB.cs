/*
 * Declares sales report queries that return DataSet results. Most share one parameter shape: an
 * optional date range, a user id, an optional area type id, area ids as a single string and a
 * dataFor text.
 */
using System;
using System.Data;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ISaleReportDB
    {
        DataSet GetSaleReportData(DateTime? fromDate, DateTime? todate, int userId, Nullable<int> areaTypeID, string areaId, string dataFor);

        DataSet GetOrderVsSale(DateTime? fromDate, DateTime? todate, int userId, Nullable<int> areaTypeID, string areaId, string dataFor);
        DataSet GetTgtVsAch(DateTime? fromDate, DateTime? todate, int userId, Nullable<int> areaTypeID, string areaId, string dataFor);
        DataSet GetProductWiseSale(DateTime? fromDate, DateTime? todate, int userId, Nullable<int> areaTypeID, string areaId, string dataFor);
        DataSet GetSaleRegister(DateTime? fromDate, DateTime? todate, int userId, Nullable<int> areaTypeID, string areaId, string dataFor);
        /// <summary>
        /// Breaks that shared shape and takes only a user id and a year given as a string.
        /// </summary>
        DataSet GetNPD(int userId, string year);
        DataSet GetPendingDa(DateTime? fromDate, DateTime? todate, int userId, Nullable<int> areaTypeID, string areaId, string dataFor);
        /// <summary>
        /// Takes only a user id, with no date or area filter.
        /// </summary>
        DataSet GetStockPricList(int userId);

    }
}
