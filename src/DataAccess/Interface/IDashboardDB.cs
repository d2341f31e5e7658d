/*
 * Declares dashboard reads that each return a System.Data.DataSet built from a DashboardMaster
 * filter. The budget and sales reads also take a screen number, and the mobile read takes only a
 * user id.
 */
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IDashboardDB
    {
        System.Data.DataSet GetCommonDashboardData(DashboardMaster obj);
        System.Data.DataSet GetBudgetDashboardData(DashboardMaster obj, int ScreenNo);
        System.Data.DataSet GetSalesDashboardData(DashboardMaster obj, int ScreenNo);
        System.Data.DataSet GetComplaintDashboardData(DashboardMaster obj);

        /*
         * below code is used for mobile
         */

        System.Data.DataSet GetDashboardDetailApi(int userId);

    }
}
