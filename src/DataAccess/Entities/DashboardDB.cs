/*
 * Supplies report data to the dashboard screens and to an app endpoint, and records attendance.
 * Each report method opens its own UnitOfWork and runs one named SQL routine through
 * GetDataSetByExecuteSql. Its SqlParameters come from a DashboardMaster or from a bare user id,
 * and it returns the resulting DataSet. The unit is disposed when the using block ends.
 * MarkAttandance is the only write: it maps an AttendanceMaster to an EMP_ATTENDANCE row and saves
 * it.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.Entities
{
    /// <summary>
    /// Define all services related to Dashboard
    /// </summary>
    public class DashboardDB : IDashboardDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        public void MarkAttandance(AttendanceMaster master)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Each call inserts one attendance row and saves it within its own unit.
                unitOfWork.Repository<Model.EMP_ATTENDANCE>().Insert(mapper.Map<Model.EMP_ATTENDANCE>(master));
                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Get Complete Dashboard Data
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetCommonDashboardData(DashboardMaster obj)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Parameter names must match those the routine declares. Here the area type and
                // ids go as @USERAREA and @USERAREAID, while the budget and sales routines take
                // @AREATYPEID and @AREAID.
                return unitOfWork.GetDataSetByExecuteSql("USP_DASHBOARD_COMMONDASHBOARD"
                    , new SqlParameter("@FROMDATE", obj.FROMDATE)
                    , new SqlParameter("@TODATE", obj.TODATE)
                    , new SqlParameter("@SEGMENTID", obj.SEGMENT_ID)
                    , new SqlParameter("@USERID", obj.USER_ID)
                    , new SqlParameter("@USERAREA", obj.UserAreaTypeId)
                    , new SqlParameter("@USERAREAID", obj.UserAreaIds)
                );
            }
        }

        /// <summary>
        /// Get Budget Dashboard Data
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetBudgetDashboardData(DashboardMaster obj, int ScreenNo)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The empty DataSet is replaced by the query result before it is returned, and the
                // bare throw rethrows with the original stack trace, so a failing query reaches
                // the caller unchanged.
                DataSet dsDashboard = new DataSet();
                try
                {
                    // Unlike the other dashboard calls, the segment goes as @MAINSEGMENT and the
                    // area type is sent in its string form; ScreenNo passes through as @SCREENNO.
                    dsDashboard = unitOfWork.GetDataSetByExecuteSql("USP_DASHBOARD_SEGMENTWISEORDER"
                    , new SqlParameter("@FROMDATE", obj.FROMDATE)
                    , new SqlParameter("@TODATE", obj.TODATE)
                    , new SqlParameter("@MAINSEGMENT", obj.SEGMENT_ID)
                    , new SqlParameter("@AREATYPEID", obj.UserAreaTypeId.ToString())
                    , new SqlParameter("@AREAID", obj.UserAreaIds)
                    , new SqlParameter("@USERID", obj.USER_ID)
                    , new SqlParameter("@SCREENNO", ScreenNo)
                    );
                    return dsDashboard;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Get Sales Dashboard Data
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetSalesDashboardData(DashboardMaster obj, int ScreenNo)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                DataSet dsDashboard = new DataSet();
                try
                {
                    // Takes the same values as the budget call, except that the segment goes as
                    // @SEGMENTID and the area type is sent without conversion to a string.
                    dsDashboard = unitOfWork.GetDataSetByExecuteSql("USP_DASHBOARD_GETSALEORDERSUMMARY"
                    , new SqlParameter("@FROMDATE", obj.FROMDATE)
                    , new SqlParameter("@TODATE", obj.TODATE)
                    , new SqlParameter("@SEGMENTID", obj.SEGMENT_ID)
                    , new SqlParameter("@USERID", obj.USER_ID)
                    , new SqlParameter("@AREATYPEID", obj.UserAreaTypeId)
                    , new SqlParameter("@AREAID", obj.UserAreaIds)
                    , new SqlParameter("@SCREENNO", ScreenNo)
                    );
                    return dsDashboard;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Get Complaint Dashboard Data
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetComplaintDashboardData(DashboardMaster obj)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Sends no date range or segment, only the user and that user's area type and ids.
                return unitOfWork.GetDataSetByExecuteSql("USP_DASHBOARD_COMPLAINTTREND"
                    , new SqlParameter("@USERID", obj.USER_ID)
                    , new SqlParameter("@AREATYPEID", obj.UserAreaTypeId)
                    , new SqlParameter("@AREAID", obj.UserAreaIds)
                );
            }
        }

        #region API Call

        /// <summary>
        /// Get Dashboard detail Api
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public DataSet GetDashboardDetailApi(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Takes a plain user id instead of a DashboardMaster, so the caller supplies no
                // dashboard filters.
                return unitOfWork.GetDataSetByExecuteSql("USP_APP_DASHBORDDETAIL", new SqlParameter("@USERID", userId));
            }
        }

       
        #endregion

    }
}
