/*
 * Handles user accounts and the data attached to them: menu and permission grants, password resets
 * and history, attendance, location, app version and notifications. Each method opens its own
 * UnitOfWork in a using block. Reads either query repository entities and map them to business
 * objects with the shared static mapper, or run a stored procedure whose rows come back directly
 * as business objects. AddUser and UpdateUser build the same menu tree from a flat list of
 * menu/permission pairs: one ADM_USER_MENU per distinct MENU_ID, each holding its non-zero
 * permissions. Several Is... checks return whether a matching row exists, so their true/false
 * meaning must be read from the query, not the name.
 */
using System;
using System.Data.SqlClient;
using AutoMapper;
using DataAccess.Interface;
using System.Linq;
using System.Collections.Generic;

namespace DataAccess.Entities
{
    public class UserDB : IUserDB
    {
        /// <summary>
        /// Static and shared by every instance, taken once from MapperSetting.Current.Setting.
        /// </summary>
        static IMapper mapper = DataAccess.Generic.MapperSetting.Current.Setting;

        #region '---------------- Insert/Update ---------------'
        public void AddUser(BusinessObject.UserMaster userMaster, List<BusinessObject.MenuPermissionMapMaster> menupermissionlist)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.ADM_USER user = mapper.Map<BusinessObject.UserMaster, Model.ADM_USER>(userMaster);

                List<Model.ADM_USER_MENU> lstmenus = new List<Model.ADM_USER_MENU>();
                // Distinct gives one menu row per MENU_ID even when the list repeats a menu once
                // per permission; a null MENU_ID would throw at menuId.Value. Example: pairs
                // (5,0), (5,2), (7,3) give menus 5 and 7, with permission 2 under menu 5 and
                // permission 3 under menu 7.
                foreach (var menuId in menupermissionlist.Select(o => o.MENU_ID).Distinct())
                {
                    Model.ADM_USER_MENU objMenu = new Model.ADM_USER_MENU()
                    {
                        USER_ID = user.USER_ID,
                        MENU_ID = menuId.Value
                    };
                    lstmenus.Add(objMenu);
                    List<Model.ADM_USERMENU_PERMISSION> lstpermissions = new List<Model.ADM_USERMENU_PERMISSION>();
                    foreach (var menuPermission in menupermissionlist.Where(m => m.MENU_ID == menuId))
                    {
                        // A pair with PERMISSION_ID 0 still contributes its menu through the outer
                        // loop but adds no permission row, so a menu listed only with 0 ends up
                        // with an empty permission list.
                        if (menuPermission.PERMISSION_ID != 0)
                        {
                            var objpermissions = new Model.ADM_USERMENU_PERMISSION()
                            {
                                USER_MENU_ID = objMenu.USER_MENU_ID,
                                PERMISSION_ID = menuPermission.PERMISSION_ID.Value
                            };
                            lstpermissions.Add(objpermissions);
                        }
                    }
                    objMenu.ADM_USERMENU_PERMISSION = lstpermissions;
                }
                // The menus travel with the user object, so the single Insert and Save below write
                // the user together with its whole menu tree.
                user.ADM_USER_MENU = lstmenus;
                unitOfWork.Repository<Model.ADM_USER>().Insert(user);
                unitOfWork.Save();
            }
        }
        public void UpdateUser(BusinessObject.UserMaster userMaster, List<BusinessObject.MenuPermissionMapMaster> menupermissionlist)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.ADM_USER user = mapper.Map<BusinessObject.UserMaster, Model.ADM_USER>(userMaster);

                // The whole mapped user replaces the stored row, so every field comes from
                // userMaster. UpdateForgotPassword, by contrast, copies only three fields.
                unitOfWork.Repository<Model.ADM_USER>().Update(user);
                // With a null or empty list only the user row is updated, and the existing menu
                // mappings are left as they are.
                if (menupermissionlist != null && menupermissionlist.Count > 0)
                {
                    List<Model.ADM_USER_MENU> lstmenus = new List<Model.ADM_USER_MENU>();
                    foreach (var menuId in menupermissionlist.Select(o => o.MENU_ID).Distinct())
                    {
                        Model.ADM_USER_MENU objMenu = new Model.ADM_USER_MENU()
                        {
                            USER_ID = user.USER_ID,
                            MENU_ID = menuId.Value
                        };
                        lstmenus.Add(objMenu);
                        List<Model.ADM_USERMENU_PERMISSION> lstpermissions = new List<Model.ADM_USERMENU_PERMISSION>();
                        foreach (var menuPermission in menupermissionlist.Where(m => m.MENU_ID == menuId))
                        {
                            if (menuPermission.PERMISSION_ID != 0)
                            {
                                var objpermissions = new Model.ADM_USERMENU_PERMISSION()
                                {
                                    USER_MENU_ID = objMenu.USER_MENU_ID,
                                    PERMISSION_ID = menuPermission.PERMISSION_ID.Value
                                };
                                lstpermissions.Add(objpermissions);
                            }
                        }
                        objMenu.ADM_USERMENU_PERMISSION = lstpermissions;
                    }
                    // This procedure is called with the user id before InsertRange queues the
                    // rebuilt menus, and Save follows once both steps are done.
                    unitOfWork.ExecuteSql("usp_ADM_USERMENU_DeleteMappingByUserId @UserId",
                        new SqlParameter("@UserId", userMaster.USER_ID)
                        );
                    unitOfWork.Repository<Model.ADM_USER_MENU>().InsertRange(lstmenus);
                }
                unitOfWork.Save();
            }
        }
        #endregion

        #region '---------------- GetByUserId ---------------'
        public BusinessObject.UserMaster GetByUserId(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetById(userId);
                BusinessObject.UserMaster objut = mapper.Map<Model.ADM_USER, BusinessObject.UserMaster>(entity);
                // The permission list comes from a separate procedure keyed on the USER_ID of the
                // mapped entity, so the returned object combines the user row with its menu
                // permissions.
                objut.MenuPermissionList = unitOfWork.Repository<BusinessObject.MenuPermissionMapMaster>().GetEntityByExecuteSql("usp_MenuPermision_GetByUserId @UserId",
                     new SqlParameter("@UserId", objut.USER_ID)
                  ).ToList();
                return objut;
            }
        }
        public BusinessObject.UserMaster GetByUserCode(string UserCode)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Takes the first user whose USERCODE equals UserCode exactly; with no match the
                // mapper receives null.
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().Where(m => m.USERCODE == UserCode).FirstOrDefault();
                return mapper.Map<Model.ADM_USER, BusinessObject.UserMaster>(entity);
            }
        }
        #endregion

        #region '---------------- Password ---------------'
        public void UpdateForgotPassword(BusinessObject.UserMaster usermaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Only the password, the reset token and its expiry are copied onto the loaded
                // row, so all other columns keep their stored values.
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetById(usermaster.USER_ID);
                entity.PASSWORD = usermaster.PASSWORD;
                entity.PASSWORDRESETEXPIRTION = usermaster.PASSWORDRESETEXPIRTION;
                entity.PASSWORDRESETTOKEN = usermaster.PASSWORDRESETTOKEN;
                unitOfWork.Repository<Model.ADM_USER>().Update(entity);
                unitOfWork.Save();
            }
        }
        public void AddUserPassword(BusinessObject.UserPasswordMaster UserPasswordList)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Inserts one password-history row per call; these rows are what
                // IsUserPasswordAllow searches.
                Model.ADM_USER_PASSWORD mapped = mapper.Map<BusinessObject.UserPasswordMaster, Model.ADM_USER_PASSWORD>(UserPasswordList);
                unitOfWork.Repository<Model.ADM_USER_PASSWORD>().Insert(mapped);
                unitOfWork.Save();
            }
        }
        public BusinessObject.UserMaster GetUserByUserNameAndToken(string UserName, string ReturnToken)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Matches only when both the user code and the stored reset token equal the given
                // values; with no match the mapper receives null.
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().Where(m => m.USERCODE == UserName && m.PASSWORDRESETTOKEN == ReturnToken).FirstOrDefault();
                return mapper.Map<Model.ADM_USER, BusinessObject.UserMaster>(entity);
            }
        }
        #endregion

        #region '---------------- GetAll ---------------'
        public List<BusinessObject.UserMaster> GetAllUserList(int userId)
        {
            List<BusinessObject.UserMaster> retobjut;
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Rows come straight from the procedure as UserMaster objects for the given user
                // id, with no mapper step.
                var userlist = unitOfWork.Repository<BusinessObject.UserMaster>().GetEntityByExecuteSql("USP_GETALLUSERBYPLANT @USERID",
                     new SqlParameter("@USERID", userId)).ToList();

                retobjut = new List<BusinessObject.UserMaster>();
                retobjut = userlist.ToList();
            }
            return retobjut;
        }
        public List<BusinessObject.UserMaster> GetAllUser()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().ToList();
                return mapper.Map<List<Model.ADM_USER>, List<BusinessObject.UserMaster>>(entity);
            }
        }
        #endregion

        #region '---------------- ValidateUser ---------------'
        public BusinessObject.UserMaster ValidateUser(string username, string password)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Returns the first user whose USERCODE and PASSWORD both equal the given strings;
                // with no match the mapper receives null.
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().Where(obj => obj.USERCODE == username
                                && obj.PASSWORD == password).FirstOrDefault();
                return mapper.Map<BusinessObject.UserMaster>(entity);
            }
        }
        #endregion

        #region '---------------- IsUserNameAllow ---------------'
        public bool IsUserNameAllow(string userCode, int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Returns true when some other user already has this code. The USER_ID filter
                // excludes the caller's own row, so editing a user and keeping its code yields
                // false. Example: if user 4 holds code "A1", a call with userId 4 gives false and
                // a call with userId 9 gives true.
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().Where(m => m.USERCODE == userCode && m.USER_ID != userId).FirstOrDefault();
                bool retVal = false;

                if (entity != null)
                {
                    retVal = true;
                }
                return retVal;
            }
        }
        #endregion

        #region '---------------- GetUserInfoByuserId ---------------'
        public BusinessObject.UserInfo GetUserInfoByuserId(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
               // Returns the first row the procedure yields for the user, or null when it yields
               // none.
               return unitOfWork.Repository<BusinessObject.UserInfo>().GetEntityByExecuteSql("usp_User_GetUserInfoByuserId @UserId",
                   new SqlParameter("@UserId", userId)).FirstOrDefault();
            }
        }
        #endregion

        #region '---------------- GetOfficialInfoByUserId ---------------'
        public List<BusinessObject.OfficialInfo> GetOfficialInfoByUserId(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Every row the procedure returns for the user is kept, read directly as
                // OfficialInfo objects.
                return unitOfWork.Repository<BusinessObject.OfficialInfo>().GetEntityByExecuteSql
                    ("USP_OFFICIALINFOBYUSERID @USERID",new SqlParameter("@USERID", userId)).ToList();
            }
        }
        #endregion

        #region '---------------- IsDealerEmpExist ---------------'
        public bool IsDealerEmpExist(string Checkfor, int empId, int dealerId, int userId)
        {
            bool retVal = false;
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().Select(s => s);
                // Only the exact string "EMPLOYEE" selects the employee check. Any other value,
                // including null or a different letter case, checks DEALER_ID instead.
                if (Checkfor == "EMPLOYEE")
                {
                    entity = entity.Where(s => s.EMP_ID == empId && s.USER_ID != userId);
                }
                else
                {
                    entity = entity.Where(s => s.DEALER_ID == dealerId && s.USER_ID != userId);
                }
                // True when any other user (USER_ID not equal to userId) already holds that
                // employee or dealer id.
                retVal = entity.Count() > 0 ? true : false;
            }
            return retVal;
        }
        #endregion
        public bool IsUserPasswordAllow(string Password, int UserId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Searches this user's stored password rows for a PASSWORD containing the given
                // text as a substring, newest first, up to three rows.
                var entity = unitOfWork.Repository<Model.ADM_USER_PASSWORD>().GetAll().Where(
                    m => m.USERID == UserId
                    && m.PASSWORD.Contains(Password)).OrderByDescending(userpassword => userpassword.CREATEDDATE).Take(3).ToList();
                // The result is true only when that search comes back empty. Example: with
                // "abc123" stored, the input "abc" matches, so the method returns false.
                bool retVal = true;
                if (entity.Count() != 0)
                {
                    retVal = false;
                }
                return retVal;
            }
        }

        #region '---------------- VisitCounting ---------------'

        public List<BusinessObject.VisitCountMaster> visitCountByUserId(int userId, DateTime? fromDate, DateTime? toDate)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<BusinessObject.VisitCountMaster>().GetEntityByExecuteSql("USP_API_VISITSUMMARY @USERID,@FROMDATE,@TODATE",
                    new SqlParameter("@USERID", userId),
                    new SqlParameter("@FROMDATE", (object)fromDate ?? DBNull.Value),
                    new SqlParameter("@TODATE", (object)toDate ?? DBNull.Value)).ToList();
            }
        }

        #endregion VisitCounting



        #region '---------------- GetAllUserByStatus ---------------'
        public List<BusinessObject.UserMaster> GetAllUserByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // With a null or empty status, each row's ISACTIVE is compared with itself instead
                // of with a status. With "Y", only rows whose ISACTIVE is "Y" come back.
                var entity = unitOfWork.Repository<Model.ADM_USER>().GetAll().Where(m => m.ISACTIVE == ((string.IsNullOrEmpty(status)) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<Model.ADM_USER>, List<BusinessObject.UserMaster>>(entity);
            }
        }
        #endregion
        #region '---------------- GetTodayEmpAttendanceByID ---------------'
        public BusinessObject.EmpAttendanceMaster GetTodayEmpAttendanceByID(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Year, month and day are compared separately, so the time part of CREATEDDATE is
                // ignored; an entry created at 17:45 today matches. Only the first match for the
                // user is returned.
                var entity = unitOfWork.Repository<Model.EMP_ATTENDANCE>().GetAll().Where(m => m.CREATEDDATE.Value.Year == DateTime.Today.Year
                && m.CREATEDDATE.Value.Month == DateTime.Today.Month
                && m.CREATEDDATE.Value.Day == DateTime.Today.Day
                && m.USERID == userId).FirstOrDefault();
                return mapper.Map<BusinessObject.EmpAttendanceMaster>(entity);
            }
        }
        #endregion
        #region '---------------- MarkAttendance ---------------'
        public void MarkAttendance(BusinessObject.EmpAttendanceMaster empAttendanceMaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.EMP_ATTENDANCE model = mapper.Map<Model.EMP_ATTENDANCE>(empAttendanceMaster);
                // EMPATTID 0 or null is treated as a new entry and inserted; any other value goes
                // to Update. Both branches save before the unit of work is disposed.
                if (empAttendanceMaster.EMPATTID == 0 || empAttendanceMaster.EMPATTID== null)
                {
                    unitOfWork.Repository<Model.EMP_ATTENDANCE>().Insert(model);
                    unitOfWork.Save();
                }
                else
                {
                    unitOfWork.Repository<Model.EMP_ATTENDANCE>().Update(model);
                    unitOfWork.Save();
                }
            }
        }
        #endregion
        #region '---------------- getUserLocByLocId ---------------'
        public BusinessObject.UserLatLongMaster getUserLocByLocId(int LocId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Looks up one location row by its key and maps it to UserLatLongMaster.
                var entity = unitOfWork.Repository<Model.USER_LAT_LONG>().GetById(LocId);
                return mapper.Map<BusinessObject.UserLatLongMaster>(entity);
            }
        }
        #endregion
        #region '---------------- GetAllEmployeeUserList ---------------'
        public List<BusinessObject.UserMaster> GetAllEmployeeUserList(int userId)
        {
            List<BusinessObject.UserMaster> retobjut;
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The employee list for the given user id is read from the procedure directly as
                // UserMaster rows.
                var userlist = unitOfWork.Repository<BusinessObject.UserMaster>().GetEntityByExecuteSql("USP_GETALLEMPLISTBYPLANT @USERID",
                     new SqlParameter("@USERID", userId)).ToList();

                retobjut = new List<BusinessObject.UserMaster>();
                retobjut = userlist;
            }
            return retobjut;
        }
        #endregion
        #region '---------------- GetAppVersion ---------------'
        public BusinessObject.AppVersionMaster GetAppVersion()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The row with the highest ID is returned; an empty table gives the mapper null.
                var entity = unitOfWork.Repository<Model.MST_APPVERSION>().GetAll().OrderByDescending(m=>m.ID).FirstOrDefault();
                return mapper.Map<BusinessObject.AppVersionMaster>(entity);
            }
        }
        #endregion
        #region '---------------- GetAllNotification ---------------'
        public List<BusinessObject.NotificationMaster> GetAllNotification()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<BusinessObject.NotificationMaster> retobjut;
                // The procedure takes no parameters, and its rows are read directly as
                // NotificationMaster objects.
                var notificationList = unitOfWork.Repository<BusinessObject.NotificationMaster>().GetEntityByExecuteSql("USP_GETALLNOTIFICATION").ToList();

                retobjut = new List<BusinessObject.NotificationMaster>();
                retobjut = notificationList.ToList();
                return retobjut;
            }
        }
        #endregion
    }
}
