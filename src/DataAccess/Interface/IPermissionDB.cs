/*
 * Declares one lookup that returns PermissionMaster rows for a menu id.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IPermissionDB
    {
        List<PermissionMaster> GetPermissionByMenuid(int menuId);
    }
}
