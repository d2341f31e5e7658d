using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IItemDB
    {
        /// <summary>
        /// Get Item detail
        /// </summary>
        /// <returns></returns>
        List<PartMaster> GetAllItem();

        /// <summary>
        /// Get Item detail
        /// </summary>
        /// <returns></returns>
        List<PartMaster> GetAllItemByPlantId(int plantId);

        /// <summary>
        /// Update Item 
        /// </summary>
        /// <returns></returns>
        void UpdateItem(PartMaster itemmaster);

        /// <summary>
        /// Get Item By Item Id
        /// </summary>
        /// <returns></returns>
        PartMaster GetByItemId(int ItemId);
        
        /// <summary>
        /// Get OEM By OEMId
        /// </summary>
        /// <param name="OemId"></param>
        /// <returns></returns>
        OemMaster GetOemById(int OemId);

        /// <summary>
        /// Get UMO By UMOId
        /// </summary>
        /// <param name="UmoId"></param>
        /// <returns></returns>
        UmoMaster GetUmoById(int UmoId);

        /// <summary>
        /// Get VehicleType By VehicleTypeId
        /// </summary>
        /// <param name="VehicleTypeId"></param>
        /// <returns></returns>
        VehicleTypeMaster GetVehicleTypeById(int VehicleTypeId);

        /// <summary>
        /// Parts come in as an untyped DataTable, so the compiler does not check its column layout.
        /// The result is a string.
        /// </summary>
        string insertSAPart(System.Data.DataTable parttable);

        /// <summary>
        /// Stock also arrives as an untyped DataTable.
        /// </summary>
        void updateStock(System.Data.DataTable Stocktbl);

        /// <summary>
        /// Get Item detail
        /// </summary>
        /// <returns></returns>
        List<PartMaster> GetAllPart_QuerableList(DataTables.Mvc.IDataTablesRequest requestModel, int PlantId,  ref int filteredCount, ref int totalCount);

        /// <summary>
        /// Get Item detail By Plant Id
        /// </summary>
        /// <returns></returns>
        System.Data.DataSet GetItemByPlantId(int plantId);

        /// <summary>
        /// Takes a populated DataTable and the id of the user making the change.
        /// </summary>
        void UpdateItemByExcel(System.Data.DataTable populatedtabel, int userId);
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void ResetpriceSupport();

    }
}
