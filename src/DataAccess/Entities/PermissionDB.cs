/*
 * Finds the permissions attached to a menu by joining MST_PERMISSION to the MST_MENU_PERMISSION
 * link table, then maps the entities to PermissionMaster objects through the shared static mapper.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using Model = DataAccess.Model;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Linq.Dynamic.Core;
using System.Configuration;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Transactions;

namespace DataAccess.Entities
{
    public class PermissionDB : IPermissionDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        public List<PermissionMaster> GetPermissionByMenuid(int menuId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The inner join on PERMISSION_ID gives one result per link row for this menu, so
                // a menu with no links returns an empty list and a repeated link repeats the
                // permission.
                List<Model.MST_PERMISSION> list = (from permission in unitOfWork.Repository<Model.MST_PERMISSION>().GetAll()
                                                   join menuPermission in unitOfWork.Repository<Model.MST_MENU_PERMISSION>().GetAll() on permission.PERMISSION_ID equals menuPermission.PERMISSION_ID
                                                   where menuPermission.MENU_ID == menuId
                                                   select permission).ToList();
                return mapper.Map<List<Model.MST_PERMISSION>, List<PermissionMaster>>(list);
            }
        }
    }
}
