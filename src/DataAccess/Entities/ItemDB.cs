/*
 * Reads and updates part data. Single parts and the MST_OEM, MST_UOM and MST_VEHICLETYPE lookups
 * go through the generic repository and AutoMapper, while plant-wide lists, stock updates, sync
 * loads, Excel imports and the price-support reset go to stored procedures. Bulk inputs arrive as
 * DataTables passed unchanged as table-valued parameters, so their columns must follow the named
 * table types. Each method opens and disposes its own UnitOfWork, so calls share no connection;
 * only the static mapper is shared.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace DataAccess.Entities
{
    public class ItemDB : IItemDB
    {
        #region Mapper
        static IMapper mapper = MapperSetting.Current.Setting;
        #endregion
        /// <summary>
        /// The part row is saved first, and then a price-support log entry is written from the same
        /// object, with a null DISCOUNTAMOUNT sent as 0. Because Save has already run, an exception
        /// from the log call is caught here and the part update stays in place.
        /// </summary>
        public void UpdateItem(PartMaster itemmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var partitemmaster = mapper.Map<PA_PART>(itemmaster);
                unitOfWork.Repository<PA_PART>().Update(partitemmaster);
                unitOfWork.Save();

                try
                {
                    unitOfWork.ExecuteSqlForStringReturn("USP_INSERTPRICESUPPORTLOG @PARTID,@CREATEDBY,@FROMDATE,@TODATE,@PRICESUPPORT", new object[] {
                       new SqlParameter("@PARTID",itemmaster.PART_ID),
                        new SqlParameter("@CREATEDBY",itemmaster.CREATEDBY),
                         new SqlParameter("@FROMDATE",itemmaster.FROM_DATE),
                          new SqlParameter("@TODATE",itemmaster.TO_DATE),
                           new SqlParameter("@PRICESUPPORT",itemmaster.DISCOUNTAMOUNT??0)
                    });
                }
                catch (Exception ex)
                {

                }

            }
        }
        /// <summary>
        /// Repository lookup by key followed by mapping; the three lookup methods below follow the
        /// same pattern for their own tables.
        /// </summary>
        public PartMaster GetByItemId(int ItemId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var partmaster = unitOfWork.Repository<PA_PART>().GetById(ItemId);
                return mapper.Map<PartMaster>(partmaster);
            }
        }
        public OemMaster GetOemById(int OemId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var oemmaster = unitOfWork.Repository<MST_OEM>().GetById(OemId);
                return mapper.Map<OemMaster>(oemmaster);
            }
        }
        public UmoMaster GetUmoById(int UmoId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var umomaster = unitOfWork.Repository<MST_UOM>().GetById(UmoId);
                return mapper.Map<UmoMaster>(umomaster);
            }
        }
        public VehicleTypeMaster GetVehicleTypeById(int VehicleTypeId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var vehicleTypemaster = unitOfWork.Repository<MST_VEHICLETYPE>().GetById(VehicleTypeId);
                return mapper.Map<VehicleTypeMaster>(vehicleTypemaster);
            }
        }
        /// <summary>
        /// The repository result is mapped straight to List&lt;PartMaster&gt; while the unit of
        /// work is still open.
        /// </summary>
        public List<PartMaster> GetAllItem()
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var itemList = unitOfWork.Repository<PA_PART>().GetAll();
                return mapper.Map<List<PartMaster>>(itemList);
            }
        }
        public List<PartMaster> GetAllItemByPlantId(int plantId)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var itemList = unitOfWork.Repository<PartMaster>().GetEntityByExecuteSql("USP_GETALLPARTLIST @PLANTID", new object[] {
                   new SqlParameter("@PLANTID",plantId)
                }).ToList();

                return itemList;
            }
        }
        /// <summary>
        /// Serves one page for a DataTables server-side grid by loading every part for the plant,
        /// then filtering, sorting and paging in memory. totalCount is the count before the search
        /// filter and filteredCount the count after it. Both are handed back through the ref
        /// parameters.
        /// </summary>
        public List<PartMaster> GetAllPart_QuerableList(DataTables.Mvc.IDataTablesRequest requestModel, int PlantId, ref int filteredCount, ref int totalCount)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<PartMaster> itemList = unitOfWork.Repository<PartMaster>().GetEntityByExecuteSql("USP_GETALLPARTLIST @PLANTID", new object[] {
                   new SqlParameter("@PLANTID",PlantId)
                }).ToList();
                totalCount = itemList.Count();
                if (!string.IsNullOrEmpty(requestModel.Search.Value))
                {
                    string filterby = requestModel.Search.Value.Trim();
                    // The trimmed search text is matched with case-sensitive ordinal Contains
                    // against six text fields; a row is kept if any non-null field contains it.
                    itemList = itemList.Where(p => new[] { p.PARTNUMBER, p.PARTDESCRIPTION, p.SAP_PARTNUMBER, p.MATERIALTYPE, p.HSNCODE, p.ISACTIVE }.Any(c => c != null && c.Contains(filterby))).ToList();
                }
                filteredCount = itemList.Count();
                string sortbycolumn = string.Empty;
                // Only sort columns whose Data names a PartMaster property are used, so the
                // Dynamic LINQ OrderBy string holds only real property names. Sorting PARTNUMBER
                // ascending and then HSNCODE descending builds "PARTNUMBER asc,HSNCODE desc".
                foreach (var item in requestModel.Columns.GetSortedColumns().Where(c => typeof(PartMaster).GetProperty(c.Data ?? "") != null))
                {
                    sortbycolumn += sortbycolumn != string.Empty ? "," : "";
                    sortbycolumn += item.Data + (item.SortDirection == DataTables.Mvc.Column.OrderDirection.Ascendant ? " asc" : " desc");
                }
                // With no usable sort column the list falls back to PARTNUMBER ascending. Skip and
                // Take then cut the page: Start 20 with Length 10 returns items 21 to 30 of the
                // filtered, sorted list.
                return itemList.AsQueryable().OrderBy(sortbycolumn == string.Empty ? "PARTNUMBER asc" : sortbycolumn).Skip(requestModel.Start).Take(requestModel.Length).ToList();
            }
        }
        public void updateStock(System.Data.DataTable dtStock)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                // The caller's DataTable goes as-is as the [dbo].[PARTSTOCK] table-valued
                // parameter, and the string result of the procedure is discarded.
                var tvp = new SqlParameter("@PARTSTOCK", System.Data.SqlDbType.Structured);
                tvp.TypeName = "[dbo].[PARTSTOCK]";
                tvp.Value = dtStock;

                unitOfWork.ExecuteSqlForStringReturn("UPDATEPARTSTOCK @PARTSTOCK", new object[] { tvp });
            }
         
        }

        
        /// <summary>
        /// Exceptions from opening the unit of work or running USP_SYNCPART_STG are turned into
        /// their message text. Callers can only tell success from failure by comparing the result
        /// with "Successfully saved".
        /// </summary>
        public string insertSAPart(System.Data.DataTable parttable)
        {
            var tvp = new SqlParameter("@SYNCPARTSTG", System.Data.SqlDbType.Structured);
            tvp.TypeName = "[dbo].[SYNCPARTSTG]";
            tvp.Value = parttable;

            try
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork())
                {
                    unitOfWork.ExecuteSqlForStringReturn("USP_SYNCPART_STG @SYNCPARTSTG", new object[] { tvp });
                }
                return "Successfully saved";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }

        /// <summary>
        /// Returns the raw DataSet from USP_GETALLPARTLIST for callers that need tables instead of
        /// PartMaster objects.
        /// </summary>
        public DataSet GetItemByPlantId(int PlantId)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var itemList = unitOfWork.GetDataSetByExecuteSql("USP_GETALLPARTLIST", new object[] {
                    new SqlParameter("@PLANTID",PlantId)
                });

                return itemList;
            }
        }

        /// <summary>
        /// Sends the caller's table as [dbo].[PARTHDR] together with the user id through
        /// ExecuteSql, which returns nothing here; any failure reaches the caller.
        /// </summary>
        public void UpdateItemByExcel(System.Data.DataTable populatedtabel, int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                var tvp = new SqlParameter("@PARTHDR", System.Data.SqlDbType.Structured);
                tvp.TypeName = "[dbo].[PARTHDR]";
                tvp.Value = populatedtabel;
                try
                {
                    unitOfWork.ExecuteSql("USP_PARTUPDATEBYEXCEL @PARTHDR,@USERID", new object[] { tvp,  new SqlParameter("@USERID",userId)});
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public void ResetpriceSupport()
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {

                try
                {
                    // The procedure takes no arguments, so an empty parameter array is passed;
                    // failures reach the caller.
                    unitOfWork.ExecuteSql("USP_RESETPRICESUPPORT", new object[0]);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            

            
        }
    }
}
