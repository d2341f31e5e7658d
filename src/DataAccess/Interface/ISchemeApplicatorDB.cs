/*
 * Declares scheme persistence. One add call carries the scheme header with its party, item, slab,
 * item group and party group lists. Readers return each of those lists per scheme id. A line
 * discount lookup returns a SalesOrderDetailMaster.
 */
using System.Collections.Generic;
using System.Data;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ISchemeApplicatorDB
    {
        List<SchemeHDRMaster> GetAllSchemeHDRList(int ScreenNo, int User_Id);

        /// <summary>
        /// Also takes an action name, the acting user id and a scheme code, and returns a string
        /// result.
        /// </summary>
        string AddSchemeApplicator(SchemeHDRMaster SCHEMEHDR, List<SchemePartyDetailMaster> SCHEMEDEALERDTL, 
            List<SchemeItemDetailMaster> SCHEMEITEMDTL, List<SchemeSlabDetailMaster> SCHEMESLABDTL,
            List<SchemeItemGroupMaster> SchemeItemGroupList, List<SchemePartyGroupMaster>SchemePartyGroupList,
            string ActionName,int User_Id, string SchemeCode);



        void UpdateScheme(SchemeHDRMaster schemehdr);

        SchemeHDRMaster GetBySchemHDRId(int Scheme_Id);

        List<SchemePartyDetailMaster> GetSchemePartyDetailBySchemeId(int Scheme_Id);

        List<SchemeItemDetailMaster> GetSchemeItemDetailBySchemeId(int Scheme_Id);

        List<SchemeSlabDetailMaster> GetSchemeSlabDetailBySchemeId(int Scheme_Id);

        List<SchemeApplyMaster> GetAllSchemeApplyList(string Status);

        /// <summary>
        /// Takes the quantity as a float, and dataFor defaults to an empty string.
        /// </summary>
        SalesOrderDetailMaster GetItemLineDiscount(int PARTID, int FROMID, int PROSPECTTYPRID, float PARTQTY,string dataFor="");
        
        /// <summary>
        /// Takes dealer and item ids as strings and returns a DataTable rather than typed objects.
        /// </summary>
        DataTable CheckDealerPartExist(int ApplyonId, string DealerIds, string ItemIds);

        bool IsSchemeNameAllow(string schemename, int schemeId);

        List<SchemeHDRMaster> GetSchemeHDRListByDealerId(int DealerId,string datafor="");

        List<SchemeItemGroupMaster> GetSchemeItemGroupList(int schemeId);

        List<SchemePartyGroupMaster> GetSchemePartyGroupList(int schemeId);
    }
}
