using BusinessObject;
using System;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    /// <summary>
    /// Data access contract for dealers, their addresses, product categories, targets, transporters
    /// and SAP dealer sync.
    /// </summary>
    public interface IDealerDB
    {
        List<DealerMaster> GetAllDealer(int userId);

        void UpdateDealer(DealerMaster dealermaster);        

        DealerMaster GetByDealerId(int DealerId);

        DealerMaster GetReleationPartyByDealerId(int DealerId);

        /// <summary>
        /// The dealer id goes with the name, so the check is tied to a particular record.
        /// </summary>
        bool IsDealerNameAllow(string dealerName, int dealerId);

        //Dealer Information..

        List<DealerMaster> GetAllDealerList();

        /// <summary>
        /// Despite "ByStatus" in the name, this takes a user id, not a status string.
        /// </summary>
        List<DealerMaster> GetAllDealerByStatus(int userId);

        List<DealerCategoryMaster> GetAllDealerCategoryByStatus(string status);

        List<DealerAddressMaster> GetAllDealerAddressList();
        List<DealerProductCategoryMaster> GetAllDealerProductCategoryList();

        //Dealer Address Sccreen..

        List<DealerAddressMaster> GetDealerAddressByDealerId(int DealerId);

        //Dealer Product Category Screen..
        List<DealerProductCategoryMaster> GetAllDealerProductByDealerId(int DealerId);

        /// <summary>
        /// Get Dealer List by User Geo Mapping Screen by Zone Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<DealerMaster> GetDealerByZoneId(int id);

        /// <summary>
        /// Get Dealer List by User Geo Mapping Screen by Territory Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<DealerMaster> GetDealerByTerritoryId(int id);

        /// <summary>
        /// Get Dealer List by User Geo Mapping Screen by State Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<DealerMaster> GetDealerByStateId(int id);

        /// <summary>
        /// Get Dealer List by User Geo Mapping Screen by District Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<DealerMaster> GetDealerByDistrictId(int id);

        /// <summary>
        /// Get Dealer List by User Geo Mapping Screen by City Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<DealerMaster> GetDealerByCityId(int id);

        /// <summary>
        /// Get Dealer List by User Geo Mapping Screen by Dealer Group Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<DealerMaster> GetDealerByDealerGrpId(int id);

        /// <summary>
        /// Every geography level is nullable, so callers may pass null for any level, country
        /// through party group.
        /// </summary>
        List<DealerMaster> GetFilteredDealersByGeography(int? countryId, int? zoneId, int? territoryId, int? stateId, int? districtId, int? cityId, int? partyId, int? partyGrpHdrId);

        /// <summary>
        /// Function to get Dealer List based on User Area Mapping for a given UserID.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns>List</returns>
        List<DealerMaster> GetDealerOfUserAreasByUserID(int userId, string TYPE);

         ///<summary>
         ///Get Dealer Dafult Address by DealerId
         ///</summary>
         ///<param Name="dealerId"></param>
         ///<returns>Dealer Address Master</returns>

        DealerAddressMaster GetDealerDafultAddressByDealerId(int dealerId);
        ///<summary>
        ///Get Dealer by CityIDs
        ///</summary>
        ///<param Name="cityids"></param>
        ///<returns>List</returns>
        List<DealerMaster> GetDealerByCityIds(string datafor, string cityids, int ProspectTypeId, int userId);

        /// <summary>
        /// Same parameters as GetDealerByCityIds, but it returns Customer records. Several city ids
        /// travel in one string.
        /// </summary>
        List<Customer> GetAPICustomerByCityIds(string datafor, string cityids, int ProspectTypeId, int userId);

        /// <summary>
        /// The dealer, its discount list and the sync date are passed in one call, and the result
        /// is a string.
        /// </summary>
        string insertSAPDealer(SAPDealerMaster sapDealerMaster, DateTime syncDate, List<SAPDealerDiscountMaster> SAPDealerDiscountList);

        /// <summary>
        /// Targets are looked up by dealer and year together.
        /// </summary>
        List<DealerTargetMaster> GetDealerTargetByDealerIdAndYear(int DealerId, int Year);

        /// <summary>
        /// Saves a whole list of targets in one call.
        /// </summary>
        void AddDealerTarget(List<DealerTargetMaster> DealerTargetList);

        DealerMaster GetByDealerEmailId(string DealerEmailId);

        /// <summary>
        /// Looks up the dealer that owns the given target id.
        /// </summary>
        DealerMaster GetDealerByDealerTargetId(int DealerTagetId);

        DealerTargetMaster GetByDealerTargetId(int DealerTargetId);

        /// <summary>
        /// Returns the category breakdown of one dealer target.
        /// </summary>
        List<CategoryDealerTargetMaster> CategoryWiseDealerTargetList(int DealerTargetId);

        void AddCategoryDealertarget(List<CategoryDealerTargetMaster> CategoryDealerTargetList);
        /// <summary>
        /// Returns bool, unlike the void add methods beside it.
        /// </summary>
        bool DeleteCategoryTarget(int DealerTargetId);

        /// <summary>
        /// Returns an untyped DataSet for the user, rather than a typed list.
        /// </summary>
        System.Data.DataSet GetDealerDataset(int userId);

        /// <summary>
        /// Transporters are returned as DealerMaster records, filtered by plant.
        /// </summary>
        List<DealerMaster> GetAllTransporters( int plantId);

        /// <summary>
        /// Returns one record rather than a list.
        /// </summary>
        DealerMaster GetLastDealerDetail();

        /// <summary>
        /// Default Approval Dealer  for APP
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        List<DealerMaster> GetAllDealerOfUserAreasByUserID(int userId, string type);
    }
}
