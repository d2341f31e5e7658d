/*
 * Declares sales order persistence built around a SalesOrderMaster header and
 * SalesOrderDetailMaster lines. It also covers scheme pricing, cart items and per-line delivery
 * schedules. Several writes return a string instead of void. Some methods take DataTable input or
 * return a DataSet for table-shaped data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ISalesOrderDB
    {
        List<SalesOrderMaster> GetAllSalesOrderByCreatedId(int CreatedId);

        /// <summary>
        /// Takes the header and its detail list in one call and returns a string result.
        /// </summary>
        string insertSalesOrder(SalesOrderMaster salesOrderMaster, List<SalesOrderDetailMaster> salesOrderDetailMasterList);

        string deleteSalesOrderDetails(int saleOrderHdrId, int partId);

        SalesOrderMaster GetSalesOrdrerByID(int PO_HDR_ID);

        List<SalesOrderDetailMaster> GetOrderDetailByOrderID(int OrderID);

        DealerCreditTargetInfo GetDealerCreditTargetInfo(int DealerID);

        /// <summary>
        /// Takes the dealer and line data as strings. dataFor, ISINTERNALCALL and POID have
        /// defaults, so a caller may pass only the first two arguments.
        /// </summary>
        List<ApplySchemeMaster> ApplySchemeOnPO(string DEALERID, string PODTL,string dataFor="", string ISINTERNALCALL = "", int POID = 0);

        List<ProspectMaster> GetProspectByUserAreaAndPlantId(int userId, int PROSPECTTYPEID, string str);

        /// <summary>
        /// Besides the returned DataSet, this hands back error text through the ref ErrorMsg
        /// parameter, which callers read after the call.
        /// </summary>
        DataSet GetOrderDetailByPartTable(DataTable parttbl, int dealerid, int dealerAddId, int prospecttypeId, int poId,string usercode, ref string ErrorMsg,string dataFor="");

        List<PartMaster> GetPartbyUserPlant(int PLANT_ID);

        int GetPendingSalesOrdrerIdByUserId(int prospectID, int prospectTypeId);

        List<SalesOrderMaster> GetOrdersOfPendingQty(int fromid, int prospectTypeId, int partId);

        /// <summary>
        /// Takes the item quantity as a float, while insertScheduleDtail takes mrp and discount as
        /// decimal.
        /// </summary>
        List<SchemeHDRMaster> GetItemSchemesName(int pohdrid,int fromid,int prospectTypeId,int partId,float itemQty,string dataFor="");

        List<SAPSalesOrderMaster> GetSalesOrderDetailByPoNumber(string PoNumber);

        void UpdateSalesOrdrerByPoNumber(string PoNumber, string msg);

        List<SalesOrderMaster> GetAllPendingOrder();

        DataSet DownloadSAPData(int DealerId, int DealerAdd, List<SalesOrderDetailMaster> salesOrderDetailMasterList);

        List<SalesOrderMaster> GetPoByUserArea(int UserId);

        void AddToCart(PoCartMaster master); 

        PoCartMaster GetCartItemByID(int id); 

        /// <summary>
        /// Cart entries are addressed by user id, customer id and customer type id together;
        /// RemoveCartItem takes all three as well as a part id.
        /// </summary>
        List<PoCartMaster> GetCartItemsByUserCustomerId(int userId, int customerId, int customerTypeId);

        void RemoveCartItem(int partId, int customerId, int customerTypeId, int userId);

        void UpdatePoAttachmentPath(string poNumber, string path);

        List<POScheduleDtlMaster> GetScheduleDetailofItem(int partid, int poDtlId);

        /// <summary>
        /// Takes the schedule rows as a DataTable and returns a string. CheckScheduleDateValidation
        /// likewise returns a string for a date on an order.
        /// </summary>
        string insertScheduleDtail(int partid, int poId, decimal mrp, decimal discount, DataTable ScheduleDetail);

        void DeleteScheduleDetailofItm(int Id); 

        string CheckScheduleDateValidation(int PoId,DateTime date);

        /// <summary>
        /// Takes both a part id and an order id, while DeleteAllPoDTLByPoId takes only the order
        /// id.
        /// </summary>
        void DeleteScheduleDetailByPoid(int partid,int PoId);

        void DeleteAllPoDTLByPoId(int PoId);

        /// <summary>
        /// Takes the dealer ids as a single string rather than a list.
        /// </summary>
        List<SalesOrderMaster> GetPOByDealerId(string DealerIds);

        void UpdatePOHeader(SalesOrderMaster master);

        SalesOrderMaster GetOrderByOrderNumber(string OrderNumber);

        List<SalesOrderMaster> GetOrderListByBasePoNumber(string BasePONumber);

        void ExecutedealerJob(int id);
    }
}
