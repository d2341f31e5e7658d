/*
 * Declares user account operations: lookups by id and by code, credential validation, and add and
 * update with menu permission mappings. It covers password reset by token and stored password
 * records. It also reads attendance, visit counts, location, app version and notifications.
 */
using BusinessObject;
using System;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IUserDB
    {
        UserMaster GetByUserId(int userId);

        List<UserMaster> GetAllUser();

        UserMaster ValidateUser(string username, string password);

        List<UserMaster> GetAllUserList(int userId);

        /// <summary>
        /// Takes the user and its menu permission list in one call, as IRoleDB does for roles.
        /// </summary>
        void AddUser(UserMaster userMaster, List<MenuPermissionMapMaster> menupermissionlist);

        void UpdateUser(UserMaster userMaster, List<MenuPermissionMapMaster> menupermissionlist);

        bool IsUserNameAllow(string userCode, int userId);

        UserInfo GetUserInfoByuserId(int userId);

        List<OfficialInfo> GetOfficialInfoByUserId(int userId);

        bool IsDealerEmpExist(string Checkfor, int empId, int dealerId, int userId);

        UserMaster GetByUserCode(string UserCode);

        void UpdateForgotPassword(UserMaster usermaster);

        /// <summary>
        /// Takes a user name and a token together and returns the matching UserMaster.
        /// </summary>
        UserMaster GetUserByUserNameAndToken(string UserName, string ReturnToken);

        void AddUserPassword(UserPasswordMaster UserPasswordList);

        /// <summary>
        /// Answers with a bool for a candidate password and a user id; AddUserPassword stores the
        /// UserPasswordMaster entries.
        /// </summary>
        bool IsUserPasswordAllow(string Password, int UserId);

        #region VisitReport
        /// <summary>
        /// Both dates are nullable, so either bound may be left unset.
        /// </summary>
        List<VisitCountMaster> visitCountByUserId(int userId, DateTime? fromDate, DateTime? toDate);
        #endregion

        List<UserMaster> GetAllUserByStatus(string status);

        #region EmpAttendance
        EmpAttendanceMaster GetTodayEmpAttendanceByID(int userId);

        void MarkAttendance(EmpAttendanceMaster empAttendanceMaster);
        #endregion

        UserLatLongMaster getUserLocByLocId(int LocId);

        List<UserMaster> GetAllEmployeeUserList(int userId);

        AppVersionMaster GetAppVersion();

        List<NotificationMaster> GetAllNotification();
    }
}
