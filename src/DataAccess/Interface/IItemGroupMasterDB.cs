using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    /// <summary>
    /// Data access contract for item groups, their detail rows, and the product hierarchy used to
    /// choose parts.
    /// </summary>
    public interface IItemGroupMasterDB
    {
        /// <summary>
        /// Get All Item Group List
        /// </summary>
        /// <returns></returns>
        List<ItemGroupMaster> GetAllItemGroupList(int plantid);

        /// <summary>
        /// Get All Part Family by Status
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        List<PartFamilyMaster> GetAllPartFamilyByStatus(string status);

        /// <summary>
        /// Get All Part by Status
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        List<PartMaster> GetAllPartByStatus(string status);

        /// <summary>
        /// Get All Sub Category by Status
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        List<SubCategoryMaster> GetAllSubCategoryByStatus(string status);

        /// <summary>
        /// The header and its full detail list are saved in one call, and the outcome is returned
        /// as a string.
        /// </summary>
        string AddItemGroupDetail(ItemGroupMaster itemGroupMaster, List<ItemGroupDetailMaster> itemGroupDetail);

        /// <summary>
        /// Like the add, the header and its full detail list go in together, and a string is
        /// returned.
        /// </summary>
        string UpdateItemGroupDetail(ItemGroupMaster itemGroupMaster, List<ItemGroupDetailMaster> itemGroupDetail);

        /// <summary>
        /// Returns the header only. Its detail rows come from GetItemGroupDTLByitemGroupHDRId.
        /// </summary>
        ItemGroupMaster GetByitemGroupHDRId(int ItemGroupHDRId);

        List<ItemGroupDetailMaster> GetItemGroupDTLByitemGroupHDRId(int ItemGroupHDRId);

        /// <summary>
        /// Get Sub Category By Product CategoryId
        /// </summary>
        /// <param name="productCategoryId"></param>
        /// <returns></returns>
        List<SubCategoryMaster> GetSubCategoryByproductCategoryId(int productCategoryId);

        /// <summary>
        /// Get Part Family By Sub CategoryId
        /// </summary>
        /// <param name="subCategoryId"></param>
        /// <returns></returns>
        List<PartFamilyMaster> GetPartFamilyBysubCategoryId(int subCategoryId);

        /// <summary>
        /// Get  Part By Part Family Id
        /// </summary>
        /// <param name="PartFamilyId"></param>
        /// <returns></returns>
        List<PartMaster> GetPartBypartFamilyId(int PartFamilyId);

        /// <summary>
        /// Every level is nullable, so callers may pass null for any of segment, category,
        /// subcategory, family, part or group.
        /// </summary>
        List<PartMaster> GetItemList(int? SegmentId, int? ProductCategoryId, int? SubCategoryId, int? PartFamilyId, int? PartId, int? GroupId);

        /// <summary>
        /// Takes a header id, unlike the plant id used by GetAllItemGroupList.
        /// </summary>
        List<ItemGroupMaster> GetAllExistingItemGroupList(int ItemGroupHDR_Id);

        /// <summary>
        /// Get All Item Group List By status
        /// </summary>
        /// <returns></returns>
        List<ItemGroupMaster> GetAllItemGroupByStatus(string status);

        /// <summary>
        /// Get All Item Detail by User Area Mapping
        /// </summary>
        /// <returns></returns>
        List<ItemGroupDetailMaster> GetAllItemDTLByFilterid(int TypeId, string PageName, string data, int userid);
        /// <summary>
        /// for get items.. 
        /// </summary>
        /// <param name="TypeId"></param>
        /// <param name="PageName"></param>
        /// <param name="data"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
       List<Common_UserArea> GetAllItemDTLByFilter(int TypeId, string PageName, string data, int UserId);

        /// <summary>
        /// for get items.. for index page of item for partfamily, partfamilygroup, partgrouphdr
        /// </summary>
        /// <param name="TypeId"></param>
        /// <param name="PageName"></param>
        /// <param name="data"></param>
        /// <param name="SegmentId"></param>
        /// <param name="CetagoryId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        List<Common_UserArea> GetAllItemDTLByFilter(int TypeId, string PageName, string data, int? SegmentId, int? CetagoryId, int? userId);

        /// <summary>
        /// for API ** Get All Item PriceList
        /// </summary>
        /// <param name="segmentId"></param>
        /// <param name="cetagoryId"></param>
        /// <param name="partId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        List<PartMaster> GetAllItemPriceList_API(int? segmentId, int? cetagoryId, int? partId, int? userId);

        /// <summary>
        /// Checks by name alone, with no record id, unlike the other name checks.
        /// </summary>
        bool IsItemGrpExist(string itemgroupname);

        /// <summary>
        /// InvoiceId is a string, while the dealer, type and user ids beside it are ints.
        /// </summary>
        List<PartMaster> GetAllPartByInvoiceid(string InvoiceId, int DealerId, int CTYPEID, int UserId);

        /// <summary>
        /// ItemGroupIds is one string, and the result is a single int.
        /// </summary>
        int GetItemsbyItemGroupIds(string ItemGroupIds);
        /// <summary>
        /// Takes the same string of group ids as GetItemsbyItemGroupIds and also returns an int.
        /// </summary>
        int GetItemqtybyItemGroupIds(string ItemGroupIds);
    }
}
