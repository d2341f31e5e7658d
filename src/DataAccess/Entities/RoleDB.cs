/*
 * Persists roles and their menu/permission mappings through a unit of work, and reads them back as
 * RoleMaster objects. Writes map a RoleMaster to an ADM_ROLE row. AddRole and UpdateRole receive
 * menu permissions as a flat list of MenuPermissionMapMaster entries and regroup them into one
 * ADM_ROLE_MENU per distinct menu, each holding its ADM_ROLEMENU_PERMISSION children. Each public
 * method opens and disposes its own unit of work, so no database state is kept between calls; only
 * the static mapper is shared. Reads use either repository queries or stored procedures run
 * through the unit of work.
 */
using AutoMapper;
using System;
using DataAccess.Generic;
using BusinessObject;
using System.Collections.Generic;
using DataAccess.Model;
using DataAccess.Interface;
using System.Linq;
using System.Data.SqlClient;
using System.Transactions;

namespace DataAccess.Entities
{
    public class RoleDB : IRoleDB
    {
        /// <summary>
        /// Shared by every method except AddRole, which builds its own single-map configuration.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;

        public void AddRole(RoleMaster roleMaster, List<MenuPermissionMapMaster> menupermissionlist)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // A mapper configured on each call with only the RoleMaster to ADM_ROLE map does
                // this conversion, instead of the shared static mapper.
                ADM_ROLE role = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<RoleMaster, ADM_ROLE>();
                }).CreateMapper().Map<RoleMaster, ADM_ROLE>(roleMaster);
                List<ADM_ROLE_MENU> listroleMenu = new List<ADM_ROLE_MENU>();
                // Entries are grouped by MENU_ID. For input (menu 3, permission 1), (menu 3,
                // permission 2), (menu 5, no permission), this loop builds two menus: menu 3 with
                // two permission rows and menu 5 with none. MENU_ID must be set on every entry,
                // since its Value is read.
                foreach (var o in menupermissionlist.Select(o => o.MENU_ID).Distinct())
                {
                    ADM_ROLE_MENU menu = new ADM_ROLE_MENU();

                    menu.ROLE_ID = role.ROLE_ID;
                    menu.MENU_ID = o.Value;

                    listroleMenu.Add(menu);
                    List<ADM_ROLEMENU_PERMISSION> listrolePermission = new List<ADM_ROLEMENU_PERMISSION>();
                    foreach (var p in menupermissionlist.Where(m => m.MENU_ID == o))
                    {
                        // Entries with a null or zero PERMISSION_ID only register the menu and add
                        // no permission row.
                        if ((p.PERMISSION_ID ?? 0) != 0)
                        {
                            // ROLE_MENU_ID is copied from the menu before anything is saved; the
                            // permission is also linked to its menu by being placed in the menu's
                            // collection below.
                            ADM_ROLEMENU_PERMISSION permission = new ADM_ROLEMENU_PERMISSION()
                            {
                                ROLE_MENU_ID = menu.ROLE_MENU_ID,
                                PERMISSION_ID = p.PERMISSION_ID.Value
                            };
                            listrolePermission.Add(permission);
                        }
                    }
                    menu.ADM_ROLEMENU_PERMISSION = listrolePermission;
                }

                // Menus hang off the role and permissions off each menu, so the whole graph
                // reaches the repository through the single Insert of the role.
                role.ADM_ROLE_MENU = listroleMenu;

                try
                {
                    uow.Repository<ADM_ROLE>().Insert(role);
                    uow.Save();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public void UpdateRole(RoleMaster roleMaster, List<MenuPermissionMapMaster> menupermissionlist)
        {
            // The scope ties together the role update, the stored-procedure call and the menu
            // insert. Complete is reached only when no step throws; otherwise disposing the scope
            // without completing it rolls the work back.
            using (TransactionScope scope = new TransactionScope())
            {
                using (IUnitOfWork uow = new UnitOfWork())
                {
                    //update record for ADM_ROLE table
                    var role = mapper.Map<RoleMaster, ADM_ROLE>(roleMaster);
                    uow.Repository<ADM_ROLE>().Update(role);
                    uow.Save();

                    //update role menu permission records
                    if (menupermissionlist != null && menupermissionlist.Count > 0)
                    {
                        List<ADM_ROLE_MENU> listroleMenu = new List<ADM_ROLE_MENU>();

                        // Same grouping as in AddRole: one ADM_ROLE_MENU per distinct MENU_ID,
                        // with permission rows only for non-zero PERMISSION_ID values.
                        foreach (var o in menupermissionlist.Select(o => o.MENU_ID).Distinct())
                        {
                            ADM_ROLE_MENU menu = new ADM_ROLE_MENU();

                            menu.ROLE_ID = role.ROLE_ID;
                            menu.MENU_ID = o.Value;

                            listroleMenu.Add(menu);
                            List<ADM_ROLEMENU_PERMISSION> listrolePermission = new List<ADM_ROLEMENU_PERMISSION>();
                            foreach (var p in menupermissionlist.Where(m => m.MENU_ID == o))
                            {
                                if ((p.PERMISSION_ID ?? 0) != 0)
                                {
                                    ADM_ROLEMENU_PERMISSION permission = new ADM_ROLEMENU_PERMISSION()
                                    {
                                        ROLE_MENU_ID = menu.ROLE_MENU_ID,
                                        PERMISSION_ID = p.PERMISSION_ID.Value
                                    };
                                    listrolePermission.Add(permission);
                                }
                            }
                            menu.ADM_ROLEMENU_PERMISSION = listrolePermission;
                        }

                        //delete existing role menu mappings
                        var delres = uow.ExecuteSql("usp_ADM_ROLEMENU_DeleteMappingByRoleId @RoleId"
                        , new SqlParameter("@RoleId", roleMaster.ROLE_ID));

                        try
                        {
                            uow.Repository<ADM_ROLE_MENU>().InsertRange(listroleMenu);
                            uow.Save();
                        }
                        catch (Exception ex)
                        {
                            throw;
                        }
                    }
                }
                scope.Complete();
            }
        }

        public void DeleteRole(RoleMaster roleMaster)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var role = mapper.Map<RoleMaster, ADM_ROLE>(roleMaster);
                uow.Repository<ADM_ROLE>().Delete(role);
                uow.Save();
            }
        }

        public RoleMaster GetByRoleId(int roleId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_ROLE role = uow.Repository<ADM_ROLE>().GetById(roleId);
                var rolemaster = mapper.Map<ADM_ROLE, RoleMaster>(role);

                // Permissions are loaded by stored procedure keyed on the mapped role's ROLE_ID
                // and attached as MenuPermissionList.
                rolemaster.MenuPermissionList = uow.Repository<MenuPermissionMapMaster>().GetEntityByExecuteSql("usp_MenuPermision_GetByRoleId @RoleId", new SqlParameter("@RoleId", rolemaster.ROLE_ID)).ToList();

                return rolemaster;
            }
        }
        public List<RoleMaster> GetRoleList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Runs the stored procedure directly and materializes its rows as RoleMaster
                // objects before the unit of work is disposed.
                return uow.Repository<RoleMaster>().GetEntityByExecuteSql(@"
                           usp_RoleMaster_GetAll").ToList();
            }
        }
        /// <summary>
        /// Returns true when another role (any ROLE_ID other than roleId) already has exactly this
        /// name. Passing the role's own id keeps its current name from counting as a match while it
        /// is being edited.
        /// </summary>
        public bool IsRoleNameAllow(string roleName, int roleId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var result = uow.Repository<ADM_ROLE>().GetAll().Where(m => m.ROLENAME == roleName && m.ROLE_ID != roleId).FirstOrDefault();
                bool ResultRole = false;
                if (result != null)
                {
                    ResultRole = true;
                }
                return ResultRole;
            }
        }

        public List<RoleMaster> GetallActiveRole()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Only rows whose ISACTIVE flag is the string "Y" are returned, each mapped one by
                // one with the shared mapper.
                var role = uow.Repository<ADM_ROLE>().GetAll().Where(m => m.ISACTIVE == "Y");
                List<RoleMaster> lstRole = new List<RoleMaster>();
                foreach (ADM_ROLE item in role)
                {
                    var r = mapper.Map<RoleMaster>(item);
                    lstRole.Add(r);
                }
                return lstRole;
            }
        }
    }
}
