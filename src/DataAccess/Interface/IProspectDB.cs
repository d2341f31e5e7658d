/*
 * Declares persistence for ProspectMaster records together with their address and product category
 * child lists, plus lookups by prospect type, city and user. Add and update each take the prospect
 * and both child lists in one call. A paged query serves DataTables requests.
 */
using BusinessObject;
using DataTables.Mvc;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IProspectDB
    {
        List<ProspectMaster> GetAllProspectList();

        /// <summary>
        /// Also narrows by userId, and reports both counts through the ref parameters.
        /// </summary>
        List<ProspectMaster> GetProspectList_Querable(IDataTablesRequest requestModel, int userId, ref int filteredCount, ref int totalCount);     

        void AddProspect(ProspectMaster prospect, List<ProspectAddressMaster> prospectAddress, List<ProspectProductCategoryMaster> ProspectProduct);

        /// <summary>
        /// Takes the same three arguments as AddProspect, so the child lists travel with every
        /// update.
        /// </summary>
        void UpdateProspect(ProspectMaster prospectmaster, List<ProspectAddressMaster> prospectAddress, List<ProspectProductCategoryMaster> ProspectProduct);

        ProspectMaster GetByProspectId(int ProspectId);

        List<ProspectTypeMaster> GetAllActiveProspectType();

        string GetNewProspectCode(int ProspectTypeId);      

        List<ProspectAddressMaster> GetAllProspectAddressList();

        List<ProspectProductCategoryMaster> GetAllProspectProductCategoryList();

        ProspectMaster GetProspectByProspectId(int prospectId);

        List<ProspectAddressMaster> GetProspectAddressByProspectId(int ProspectId);

        List<ProspectProductCategoryMaster> GetProspectProductCategoryByProspectId(int ProspectId);

        List<ProspectMaster> GetAllActiveProspectByProspectType(int prospectTypeId);

        List<ProspectTypeMaster> GetAllProspectTypeByUserId(int UserId);

        List<ProspectMaster> GetAllProspectByProspectTypeandCityId(int prospectTypeId,int CityId);

        /// <summary>
        /// Returns Customer objects rather than ProspectMaster, filtered by a city id and a user
        /// type string.
        /// </summary>
        List<Customer> GetAllCustomerByCityId(int CityId, string UserType);

        /// <summary>
        /// Takes city ids as a single string rather than a list, along with a datafor text, a
        /// prospect type id and a user id.
        /// </summary>
        List<ProspectMaster> GetCustomerByCityIds(string datafor, string cityids, int ProspectTypeId, int userId);
    }
}
