/*
 * Builds menu lists for the business layer, either from the MST_MENU table filtered by status or
 * from stored procedures keyed by user. The table path maps each menu and then asks PermissionDB
 * for that menu's permissions, one call per menu. The stored-procedure paths instead get each
 * row's permissions as one comma-separated Permissions value and split it into PermissionNameList.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Entities
{
    public class MenuDB : IMenuDB
    {
        static IMapper mapper = MapperSetting.Current.Setting;

        public List<MenuMaster> GetAllMenuByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status compares ISACTIVE with itself and so keeps every menu.
                List<MST_MENU> menus = unitOfWork.Repository<Model.MST_MENU>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                List<MenuMaster> result = new List<MenuMaster>();
                foreach (MST_MENU menu in menus)
                {
                    MenuMaster menuMaster = mapper.Map<MST_MENU, MenuMaster>(menu);
                    // A new PermissionDB is created for every menu, so permission loading costs
                    // one extra call for each menu row.
                    IPermissionDB permissionDB = new PermissionDB();
                    menuMaster.PermissionList = permissionDB.GetPermissionByMenuid(menu.MENU_ID);
                    result.Add(menuMaster);
                }
                return result;
            }
        }

        public List<MenuMaster> GetMenuListByUserId(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Rows are read directly into MenuMaster, so the procedure's columns must match
                // its property names, including Permissions.
                var result = unitOfWork.Repository<MenuMaster>().GetEntityByExecuteSql(@"
                           usp_ADM_MENU_GetMenuListByUserId 
                           @UserId", new SqlParameter("@UserId", userId)).ToList();
                foreach (MenuMaster item in result)
                {
                    // A value such as "Add,Edit" becomes ["Add", "Edit"]. Split does not trim, so
                    // "Add, Edit" gives " Edit". When Permissions is null or empty,
                    // PermissionNameList is left unset.
                    if (!string.IsNullOrEmpty(item.Permissions))
                    {
                        item.PermissionNameList = item.Permissions.Split(',').ToList();
                    }
                }
                return result;
            }
        }

        public List<MenuMaster> GetAllMenuListByUserId(int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same processing as GetMenuListByUserId; only the procedure called differs.
                var result = unitOfWork.Repository<MenuMaster>().GetEntityByExecuteSql(@"
                           usp_ADM_MENU_GetAllMenuListByUserId 
                           @UserId", new SqlParameter("@UserId", userId)).ToList();
                foreach (MenuMaster item in result)
                {
                    if (!string.IsNullOrEmpty(item.Permissions))
                    {
                        item.PermissionNameList = item.Permissions.Split(',').ToList();
                    }
                }
                return result;
            }
        }
    }
}
