/*
 * Declares create, update and lookup operations for PinMaster records, including a paged query
 * driven by a DataTables request.
 */
using BusinessObject;
using DataTables.Mvc;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IPinDB
    {
        void Insert(PinMaster pinmaster);

        void Update(PinMaster pinmaster);

        PinMaster GetByPinId(int pin_id);

        List<PinMaster> GetAllPin();

        List<PinMaster> GetPinList();

        bool IsPinCodeAllow(string pinCode, int pinId);

        List<PinMaster> GetAllPinCodeByCityId(int cityId);

        /// <summary>
        /// Reports filteredCount and totalCount back through ref parameters, alongside the page it
        /// returns.
        /// </summary>
        List<PinMaster> GetAllPin_QuerableList(IDataTablesRequest requestModel, ref int filteredCount, ref int totalCount);
     
    }
}
