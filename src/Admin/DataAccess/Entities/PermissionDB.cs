using AutoMapper;
using BusinessObject;
using BusinessObject.DatatableUtilities;
using DataAccess.Generic;
using DataAccess.Interface;
using Model = DataAccess.Model;
using DataAccess.Upload;
using System.Data.Entity;
using System.Linq.Dynamic;
using System.Configuration;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Transactions;

namespace DataAccess.Entities
{
    public class PermissionDB : IPermissionDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;
    }
}
