/*
 * Declares role persistence: add and update take the role together with its menu permission
 * mappings. It also offers lookup, listing and a name check that takes a role id.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IRoleDB
    {
        void AddRole(RoleMaster roleMater, List<MenuPermissionMapMaster> menupermissionlist);
        void UpdateRole(RoleMaster roleMater, List<MenuPermissionMapMaster> menupermissionlist);
        void DeleteRole(RoleMaster roleMater);
        RoleMaster GetByRoleId(int roleId);
        List<RoleMaster> GetRoleList();
        /// <summary>
        /// Takes a role id along with the name and answers with a bool.
        /// </summary>
        bool IsRoleNameAllow(string roleName, int roleId);
        List<RoleMaster> GetallActiveRole();

    }
}
