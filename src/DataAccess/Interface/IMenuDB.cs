/*
 * Declares menu reads: all menus by status and two per-user menu lists.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IMenuDB
    {
        List<MenuMaster> GetAllMenuByStatus(string status);
        List<MenuMaster> GetMenuListByUserId(int userId);
        List<MenuMaster> GetAllMenuListByUserId(int userId);


    }
}
