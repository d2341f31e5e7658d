/*
 * Reads and writes dealer data: dealers, their addresses, product categories, targets and category
 * targets, plus dealer lists by geography, party group or user. Each public method opens its own
 * UnitOfWork in a using block and disposes it before returning, so calls share no database state
 * and can come in any order. The only shared state is the static AutoMapper instance. Reads either
 * query repositories with LINQ and map entities such as ADM_DEALER to business objects, or run
 * stored procedures whose rows come back directly as business objects. Writes use repository
 * Update or Delete followed by Save, or send DataTables to procedures as table-valued parameters.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.Entities
{
    /// <summary>
    /// Implements IDealerDB without instance fields, so one instance can serve any number of calls.
    /// Entities loaded in one method are never reused by another, because each method works inside
    /// its own unit of work.
    /// </summary>
    public class DealerDB : IDealerDB
    {
        /// <summary>
        /// Read once from MapperSetting.Current.Setting when the class is first used, and shared by
        /// every instance. Each Map call below needs a matching map configured there.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Nothing is loaded first. The business object is mapped to a new ADM_DEALER, passed to
        /// the repository's Update, and persisted by Save in the same unit of work.
        /// </summary>
        public void UpdateDealer(DealerMaster dealermaster)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER DealerModel = mapper.Map<ADM_DEALER>(dealermaster);
                uow.Repository<ADM_DEALER>().Update(DealerModel);
                uow.Save();
            }
        }

        /// <summary>
        /// Loads the dealer by primary key and maps it. When the dealer exists, User_ID is filled
        /// from the first ADM_USER whose DEALER_ID matches. If no user row matches, User_ID keeps
        /// whatever the mapping gave it. If several users share the dealer, no ordering is applied,
        /// so which one is taken is not fixed.
        /// </summary>
        public DealerMaster GetByDealerId(int DealerId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER dealer = uow.Repository<ADM_DEALER>().GetById(DealerId);
                DealerMaster DealerModel = mapper.Map<DealerMaster>(dealer);
                // The user lookup runs only when the entity was found, so DealerModel is only
                // written to when there was a real source row to map.
                if (dealer != null)
                {
                    ADM_USER user = uow.Repository<ADM_USER>().GetAll().Where(s => s.DEALER_ID == dealer.DEALER_ID).FirstOrDefault();
                    if (user != null)
                    {
                        DealerModel.User_ID = user.USER_ID;
                    }
                }

                return DealerModel;
            }
        }

        /// <summary>
        /// Finds a related dealer. It reads the given dealer's DEALERCODE, takes the first
        /// ADM_DEALER_ADDRESS row whose MAINDEALERCODE equals that code and whose IS_DEFAULT is
        /// 'N', and loads the dealer that owns that row. For example, dealer 10 has code 'D10', and
        /// an address row with MAINDEALERCODE 'D10' and IS_DEFAULT 'N' belongs to dealer 42. The
        /// result is then dealer 42. When no such row exists, an empty DealerMaster is returned,
        /// not null.
        /// </summary>
        public DealerMaster GetReleationPartyByDealerId(int DealerId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                DealerMaster DealerModel = new DealerMaster();
                string partyCode = uow.Repository<ADM_DEALER>().GetById(DealerId).DEALERCODE;
                ADM_DEALER_ADDRESS dealerAddress = uow.Repository<ADM_DEALER_ADDRESS>().GetAll().Where(m => m.MAINDEALERCODE == partyCode && m.IS_DEFAULT == "N").FirstOrDefault();
                // dealerID stays null unless a matching address row was found. That null is what
                // chooses between returning the empty model and loading the related dealer.
                int? dealerID = null;
                if (dealerAddress != null)
                {
                    dealerID = dealerAddress.DEALER_ID;
                }
                if (dealerID.HasValue)
                {
                    ADM_DEALER dealer = uow.Repository<ADM_DEALER>().GetById(dealerID.Value);
                    DealerModel = mapper.Map<DealerMaster>(dealer);
                }
                return DealerModel;
            }
        }

        /// <summary>
        /// Sends the whole list to USP_DEALERTARGET_INSERTUPDATE in one call, as a table-valued
        /// parameter of type [dbo].[DEALERTAGET], instead of saving rows one by one through a
        /// repository. An empty list still makes the call, with a table that has columns but no
        /// rows. The string the call returns is discarded, so the caller only learns of a failure
        /// through an exception.
        /// </summary>
        public void AddDealerTarget(List<DealerTargetMaster> DealerTargetList)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // SQL Server matches table-valued parameter columns by position, not by name. The
                // order and types of these ten columns must therefore stay aligned with the
                // [dbo].[DEALERTAGET] type and with the indexes 0 to 9 used in the loop.
                DataTable tableModel = new DataTable();
                tableModel.Columns.Add("DEALERTARTGETID", typeof(int));
                tableModel.Columns.Add("DEALERID", typeof(int));
                tableModel.Columns.Add("YEAR", typeof(int));
                tableModel.Columns.Add("MONTH", typeof(string));
                tableModel.Columns.Add("MONTHLYTARGET", typeof(decimal));
                tableModel.Columns.Add("CREATEDBY", typeof(string));
                tableModel.Columns.Add("CREATEDDATE", typeof(DateTime));
                tableModel.Columns.Add("MODIFIEDBY", typeof(string));
                tableModel.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                tableModel.Columns.Add("SAP_MONTHLYTARGET", typeof(decimal));

                //Fill data table
                foreach (var DealerTargetModel in DealerTargetList)
                {
                    DataRow row = tableModel.NewRow();
                    row[0] = DealerTargetModel.DEALERTARTGETID;
                    row[1] = DealerTargetModel.DEALERID;
                    row[2] = DealerTargetModel.YEAR;
                    row[3] = DealerTargetModel.MONTH;
                    row[4] = DealerTargetModel.MONTHLYTARGET;
                    row[5] = DealerTargetModel.CREATEDBY;
                    row[6] = DealerTargetModel.CREATEDDATE;
                    row[7] = DealerTargetModel.MODIFIEDBY;
                    // MODIFIEDDATE is always stamped with the local time at the moment of the
                    // call, whatever the incoming object holds. CREATEDDATE and the other fields
                    // are copied from the caller.
                    row[8] = DateTime.Now;
                    row[9] = DealerTargetModel.SAP_MONTHLYTARGET;

                    tableModel.Rows.Add(row);
                }
                // SqlDbType.Structured together with TypeName tells SQL Server which user-defined
                // table type the DataTable must match. The command text passes the table to the
                // procedure through the @DEALERTARGET placeholder.
                SqlParameter tableParameter = new SqlParameter("@DEALERTARGET", SqlDbType.Structured);
                tableParameter.TypeName = "[dbo].[DEALERTAGET]";
                tableParameter.Value = tableModel;
                uow.ExecuteSqlForStringReturn("USP_DEALERTARGET_INSERTUPDATE @DEALERTARGET",tableParameter);
            }
        }

        /// <summary>
        /// Returns the first dealer whose DEALEREMAIL_ID equals the argument exactly. No ordering
        /// is applied, so if two dealers share an address, which one comes back is not fixed. The
        /// mapping runs even when nothing matched, so the result is whatever the mapper yields for
        /// a null source.
        /// </summary>
        public DealerMaster GetByDealerEmailId(string DealerEmailId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER dealer = uow.Repository<ADM_DEALER>().GetAll().Where(m => m.DEALEREMAIL_ID == DealerEmailId).FirstOrDefault();
                DealerMaster DealerModel = mapper.Map<DealerMaster>(dealer);
                return DealerModel;
            }
        }

        /// <summary>
        /// Resolves a target id to its dealer. ADM_DEALER is joined to ADM_DEALER_TARGET on
        /// DEALER_ID = DEALERID, and the pair whose DEALERTARTGETID matches is kept.
        /// GetByDealerTargetId treats the same id as the target's key, so at most one dealer is
        /// expected; FirstOrDefault takes the first if more appear. The catch block only rethrows
        /// with throw;, which keeps the original stack trace.
        /// </summary>
        public DealerMaster GetDealerByDealerTargetId(int DealerTagetId)
        {
            try
            {
                using (IUnitOfWork uow = new UnitOfWork())
                {
                    var dealers = uow.Repository<ADM_DEALER>().GetAll();
                    var dealerstarget = uow.Repository<ADM_DEALER_TARGET>().GetAll();

                    var targetDealer = dealers.Join(dealerstarget, dealer => dealer.DEALER_ID, dealertarget => dealertarget.DEALERID, (dealer, dealertarget) => new { dealer, dealertarget })
                        .Where(h => h.dealertarget.DEALERTARTGETID == DealerTagetId)
                        .Select(h => h.dealer).FirstOrDefault();

                    DealerMaster DealerModel = mapper.Map<DealerMaster>(targetDealer);
                    return DealerModel;
                }
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one ADM_DEALER_TARGET by primary key and maps it. The same id is used by
        /// GetDealerByDealerTargetId to find the owning dealer, and by CategoryWiseDealerTargetList
        /// and DeleteCategoryTarget to reach the category rows.
        /// </summary>
        public DealerTargetMaster GetByDealerTargetId(int DealerTargetId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER_TARGET dealerTarget = uow.Repository<ADM_DEALER_TARGET>().GetById(DealerTargetId);
                DealerTargetMaster dealerTargetModel = mapper.Map<DealerTargetMaster>(dealerTarget);
                return dealerTargetModel;
            }
        }

        /// <summary>
        /// Uses the same table-valued-parameter pattern as AddDealerTarget, but for category-level
        /// targets. Each entry becomes one row of [dbo].[DEALERCATEGORYTARGET], and the whole set
        /// goes to USP_DEALER_TARGETCATEGORYWISE in one call. DEALERTARTGETID ties each row to a
        /// dealer target. The returned string is ignored.
        /// </summary>
        public void AddCategoryDealertarget(List<CategoryDealerTargetMaster> CategoryDealerTargetList)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Column order is the positional contract with [dbo].[DEALERCATEGORYTARGET]. The
                // loop fills indexes 0 to 3 in exactly this order, so adding or moving a column
                // means changing both.
                DataTable tableModel = new DataTable();
                tableModel.Columns.Add("DEALER_CATTARGETID", typeof(int));
                tableModel.Columns.Add("DEALERTARTGETID", typeof(int));
                tableModel.Columns.Add("PRODUCTCATEGORY_ID", typeof(int));
                tableModel.Columns.Add("MONTHLYTARGET", typeof(decimal));

                //Fill data table
                foreach (var CategoryDealerTargetModel in CategoryDealerTargetList)
                {
                    DataRow row = tableModel.NewRow();

                    row[0] = CategoryDealerTargetModel.DEALER_CATTARGETID;
                    row[1] = CategoryDealerTargetModel.DEALERTARTGETID;
                    row[2] = CategoryDealerTargetModel.PRODUCTCATEGORY_ID;
                    row[3] = CategoryDealerTargetModel.MONTHLYTARGET;
                    tableModel.Rows.Add(row);
                }
                SqlParameter tableParameter = new SqlParameter("@DEALERCATEGORYTARGET", SqlDbType.Structured);
                tableParameter.TypeName = "[dbo].[DEALERCATEGORYTARGET]";
                tableParameter.Value = tableModel;
                uow.ExecuteSqlForStringReturn("USP_DEALER_TARGETCATEGORYWISE @DEALERCATEGORYTARGET", tableParameter);
            }
        }

        /// <summary>
        /// Removes every ADM_DEALER_CAT_TARGET row that belongs to one dealer target. The rows are
        /// gathered with ToList first, so the query has finished before any Delete runs. Save is
        /// called after each Delete, so each removal is persisted on its own, and rows saved before
        /// a failing one are not rolled back here. ToList gives an empty list, not null, when
        /// nothing matches, so the method then returns true without deleting anything.
        /// </summary>
        public bool DeleteCategoryTarget(int DealerTargetId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER_CAT_TARGET> dealerCategoryTarget = uow.Repository<ADM_DEALER_CAT_TARGET>().GetAll().Where(m => m.DEALERTARTGETID == DealerTargetId).ToList();

                if (dealerCategoryTarget!= null)
                {
                    foreach (var data in dealerCategoryTarget)
                    {
                        CategoryDealerTargetMaster categoryDealerTargetModel = mapper.Map<ADM_DEALER_CAT_TARGET, CategoryDealerTargetMaster>(data);
                        uow.Repository<ADM_DEALER_CAT_TARGET>().Delete(data);
                        uow.Save();
                    }
                    return true;                    
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs USP_GETALLDEALERBYPLANT for the user, and the repository turns each result row into
        /// a DealerMaster; no AutoMapper step is involved. The procedure alone decides which
        /// dealers come back. ToList materialises the rows while the unit of work is still open.
        /// </summary>
        public List<DealerMaster> GetAllDealer(int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerMaster> dealerModel = uow.Repository<DealerMaster>().GetEntityByExecuteSql("USP_GETALLDEALERBYPLANT @USERID", new SqlParameter("@USERID", userId)).ToList();
                return dealerModel;
            }
        }

        /// <summary>
        /// Returns every ADM_DEALER row, active or not, mapped through AutoMapper. By contrast,
        /// GetAllDealer and GetAllDealerByStatus let stored procedures choose the rows for a user.
        /// </summary>
        public List<DealerMaster> GetAllDealerList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = uow.Repository<ADM_DEALER>().GetAll().ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Has the same shape as GetAllDealer but calls USP_GET_DEALERS. Whatever the method name
        /// suggests, the user id is the only value passed.
        /// </summary>
        public List<DealerMaster> GetAllDealerByStatus(int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerMaster> dealerModel = uow.Repository<DealerMaster>().GetEntityByExecuteSql("USP_GET_DEALERS @USERID", new SqlParameter("@USERID", userId)).ToList();
                return dealerModel;
            }
        }

        /// <summary>
        /// Returns dealer categories filtered by ISACTIVE. When status is null or empty, the
        /// predicate compares ISACTIVE with itself, which in effect removes the status filter.
        /// Otherwise only rows whose ISACTIVE equals status exactly are kept; for example, 'Y'
        /// keeps the rows flagged 'Y'.
        /// </summary>
        public List<DealerCategoryMaster> GetAllDealerCategoryByStatus(string status)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<MST_DEALER_CATEGORY> dealerCategory = uow.Repository<MST_DEALER_CATEGORY>().GetAll().Where(m=>m.ISACTIVE== (string.IsNullOrEmpty(status)? m.ISACTIVE : status)).ToList();
                List<DealerCategoryMaster> dealerCategoryDM = mapper.Map<List<MST_DEALER_CATEGORY>, List<DealerCategoryMaster>>(dealerCategory);

                return dealerCategoryDM;
            }
        }

        /// <summary>
        /// Checks that a dealer name is unique. The name is allowed unless another dealer already
        /// has exactly this DEALERNAME; the dealer's own id is excluded, so an edit that keeps the
        /// same name passes. For example, if dealer 5 is named 'Alpha', ('Alpha', 5) returns true
        /// and ('Alpha', 7) returns false. For a new dealer, passing an id that no row uses makes
        /// every existing dealer count.
        /// </summary>
        public bool IsDealerNameAllow(string dealerName, int dealerId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER dealer = uow.Repository<ADM_DEALER>().GetAll().Where(m => m.DEALERNAME == dealerName && m.DEALER_ID != dealerId).FirstOrDefault();
                bool IsDealerNameAllow = true;
                if (dealer != null)
                {
                    IsDealerNameAllow = false;
                }
                return IsDealerNameAllow;
            }
        }

        /// <summary>
        /// Lists every product category with each dealer assignment of it, as a left outer join.
        /// Categories are group-joined to ADM_DEALER_PRODUCTCATEGORY on PRODUCTCATEGORY_ID.
        /// SelectMany with DefaultIfEmpty then flattens the groups, so a category with no dealer
        /// rows still yields one pair with a null ProductCategory. For example, category A assigned
        /// to two dealers gives two entries, and unassigned category B gives one. The catch block
        /// only rethrows.
        /// </summary>
        public List<DealerProductCategoryMaster> GetAllDealerProductCategoryList()
        {
            try
            {
                using (UnitOfWork uow = new UnitOfWork())
                {
                    var categories = uow.Repository<CM_PRODUCT_CATEGORY>().GetAll();
                    var dealerProdCategories = uow.Repository<ADM_DEALER_PRODUCTCATEGORY>().GetAll();
                    var categoryQuery = from pc in categories
                                        join pd in dealerProdCategories
                                        on pc.PRODUCTCATEGORY_ID equals pd.PRODUCTCATEGORY_ID
                                        into psd
                                        select new { pc, psd };

                    // t is null for an unassigned category. CategoryName and CategoryId always
                    // come from the category side, so they are set even then.
                    var result = (from t in categoryQuery.SelectMany(pair => pair.psd.DefaultIfEmpty(),
                                                (p, t) => new { CategoryName = p.pc.CATEGORYNAME, ProductCategory = t, CategoryId = p.pc.PRODUCTCATEGORY_ID }) select t).ToList();

                    var ListDealerProductCategoryMaster = new List<DealerProductCategoryMaster>();
                    foreach (var data in result)
                    {
                        // When the source is null the mapper's result can be null, so a blank
                        // DealerProductCategoryMaster is created instead. The unassigned category
                        // still appears, carrying only its name and id.
                        var productCategoryModel = mapper.Map<ADM_DEALER_PRODUCTCATEGORY, DealerProductCategoryMaster>(data.ProductCategory);
                        if (productCategoryModel == null)
                        {
                            productCategoryModel = new DealerProductCategoryMaster();
                        }

                        // An entry whose category has no name is left out of the result, whether
                        // or not a dealer is assigned to it.
                        if (data.CategoryName != null)
                        {
                            productCategoryModel.CategoryName = data.CategoryName;
                            productCategoryModel.PRODUCTCATEGORY_ID = data.CategoryId;
                            ListDealerProductCategoryMaster.Add(productCategoryModel);
                        }
                    }
                    return ListDealerProductCategoryMaster;
                }
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike GetAllDealerProductCategoryList, this is an inner join filtered to one dealer.
        /// Only that dealer's ADM_DEALER_PRODUCTCATEGORY rows that have a matching
        /// CM_PRODUCT_CATEGORY are returned, each mapped and given the category name. A dealer with
        /// no assignments gives an empty list.
        /// </summary>
        public List<DealerProductCategoryMaster> GetAllDealerProductByDealerId(int DealerId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var result = (from pd in uow.Repository<ADM_DEALER_PRODUCTCATEGORY>().GetAll()
                              join pc in uow.Repository<CM_PRODUCT_CATEGORY>().GetAll() on pd.PRODUCTCATEGORY_ID equals pc.PRODUCTCATEGORY_ID
                              where pd.DEALER_ID == DealerId
                              select new { ProductCategory = pd, CategoryName = pc.CATEGORYNAME }).ToList();

                var ListDealerProductCategoryMaster = new List<DealerProductCategoryMaster>();
                foreach (var data in result)
                {
                    var productCategoryModel = mapper.Map<ADM_DEALER_PRODUCTCATEGORY, DealerProductCategoryMaster>(data.ProductCategory);
                    productCategoryModel.CategoryName = data.CategoryName;
                    ListDealerProductCategoryMaster.Add(productCategoryModel);
                }
                return ListDealerProductCategoryMaster;
            }
        }

        /// <summary>
        /// Leaves all filtering to usp_GetDealerDetailByGeography. Each null argument is sent as 0,
        /// so the procedure always receives all eight values; what 0 means is up to the procedure.
        /// </summary>
        public List<DealerMaster> GetFilteredDealersByGeography(int? countryId, int? zoneId, int? territoryId, int? stateId, int? districtId, int? cityId, int? partyId, int? partyGrpHdrId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                IRepository<DealerMaster> repository = uow.Repository<DealerMaster>();
                // The order of placeholders in this text decides which procedure argument receives
                // each value, and it differs from the method's own argument order: @State comes
                // before @Territary. The SqlParameter objects are bound to the placeholders by
                // name, so the order in which they are listed does not matter.
                string queryString = "usp_GetDealerDetailByGeography @Country, @Zone, @State, @Territary, @District, @City, @Party, @PartyGRP";
                var data = repository.GetEntityByExecuteSql(queryString, new SqlParameter("@Country", countryId ?? 0),
                    new SqlParameter("@Zone", zoneId ?? 0),
                    new SqlParameter("@State", stateId ?? 0),
                    new SqlParameter("@Territary", territoryId ?? 0),
                    new SqlParameter("@District", districtId ?? 0),
                    new SqlParameter("@City", cityId ?? 0),
                    new SqlParameter("@Party", partyId ?? 0),
                    new SqlParameter("@PartyGRP", partyGrpHdrId ?? 0)).ToList();
                return data;
            }
        }

        /// <summary>
        /// Returns active dealers (ISACTIVE 'Y') whose default address (IS_DEFAULT 'Y') lies in the
        /// zone. The chain runs from the address's city to its district, then to the district's
        /// state, and CM_ZONE_STATE ties that state to zones. Inner joins drop any dealer whose
        /// address, city or district link is missing. There is no Distinct, so a dealer is listed
        /// once per matching joined row; for example, it appears twice if CM_ZONE_STATE holds the
        /// same state and zone twice.
        /// </summary>
        public List<DealerMaster> GetDealerByZoneId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = (from dealer in uow.Repository<ADM_DEALER>().GetAll()
                                            join address in uow.Repository<ADM_DEALER_ADDRESS>().GetAll() on dealer.DEALER_ID equals address.DEALER_ID
                                            join city in uow.Repository<CM_CITY>().GetAll() on address.CITY_ID equals city.CITY_ID
                                            join district in uow.Repository<CM_DISTRICT>().GetAll() on city.DISTRICT_ID equals district.DISTRICT_ID
                                            join zoneState in uow.Repository<CM_ZONE_STATE>().GetAll() on district.STATE_ID equals zoneState.STATE_ID
                                            where dealer.ISACTIVE == "Y" && address.IS_DEFAULT == "Y" && zoneState.ZONE_ID == id
                                            select dealer).ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Follows the same pattern as GetDealerByZoneId, but districts are matched to territories
        /// directly through CM_TERRITORY_DISTRICT, skipping the state level. A dealer whose
        /// district belongs to the territory through more than one mapping row appears once per
        /// row.
        /// </summary>
        public List<DealerMaster> GetDealerByTerritoryId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = (from dealer in uow.Repository<ADM_DEALER>().GetAll()
                                            join address in uow.Repository<ADM_DEALER_ADDRESS>().GetAll() on dealer.DEALER_ID equals address.DEALER_ID
                                            join city in uow.Repository<CM_CITY>().GetAll() on address.CITY_ID equals city.CITY_ID
                                            join territoryDistrict in uow.Repository<CM_TERRITORY_DISTRICT>().GetAll() on city.DISTRICT_ID equals territoryDistrict.DISTRICT_ID
                                            where dealer.ISACTIVE == "Y" && address.IS_DEFAULT == "Y" && territoryDistrict.TERRITORY_ID == id
                                            select dealer).ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Ends the join chain at CM_DISTRICT and filters on its STATE_ID, so neither zone nor
        /// territory tables take part. The active-dealer and default-address conditions are the
        /// same as in the zone lookup.
        /// </summary>
        public List<DealerMaster> GetDealerByStateId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = (from dealer in uow.Repository<ADM_DEALER>().GetAll()
                                            join address in uow.Repository<ADM_DEALER_ADDRESS>().GetAll() on dealer.DEALER_ID equals address.DEALER_ID
                                            join city in uow.Repository<CM_CITY>().GetAll() on address.CITY_ID equals city.CITY_ID
                                            join district in uow.Repository<CM_DISTRICT>().GetAll() on city.DISTRICT_ID equals district.DISTRICT_ID
                                            where dealer.ISACTIVE == "Y" && address.IS_DEFAULT == "Y" && district.STATE_ID == id
                                            select dealer).ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Only the city row is needed to know the district, so the join stops at CM_CITY and
        /// filters on city.DISTRICT_ID.
        /// </summary>
        public List<DealerMaster> GetDealerByDistrictId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = (from dealer in uow.Repository<ADM_DEALER>().GetAll()
                                            join address in uow.Repository<ADM_DEALER_ADDRESS>().GetAll() on dealer.DEALER_ID equals address.DEALER_ID
                                            join city in uow.Repository<CM_CITY>().GetAll() on address.CITY_ID equals city.CITY_ID
                                            where dealer.ISACTIVE == "Y" && address.IS_DEFAULT == "Y" && city.DISTRICT_ID == id
                                            select dealer).ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Filters directly on the default address's CITY_ID, with no lookup tables. A dealer whose
        /// only address in that city is not the default one is not returned.
        /// </summary>
        public List<DealerMaster> GetDealerByCityId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = (from dealer in uow.Repository<ADM_DEALER>().GetAll()
                                            join address in uow.Repository<ADM_DEALER_ADDRESS>().GetAll() on dealer.DEALER_ID equals address.DEALER_ID
                                            where dealer.ISACTIVE == "Y" && address.IS_DEFAULT == "Y" && address.CITY_ID == id
                                            select dealer).ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Returns dealers in a party group through PARTY_GROUP_DTL, where PARTY_ID holds the
        /// dealer id. Unlike the geography lookups there is no address join, so dealers without a
        /// default address are included; inactive dealers are still excluded.
        /// </summary>
        public List<DealerMaster> GetDealerByDealerGrpId(int id)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER> dealers = (from dealer in uow.Repository<ADM_DEALER>().GetAll()
                                            join partyGrpDtl in uow.Repository<PARTY_GROUP_DTL>().GetAll() on dealer.DEALER_ID equals partyGrpDtl.PARTY_ID
                                            where dealer.ISACTIVE == "Y" && partyGrpDtl.PARTYGRPHDR_ID == id
                                            select dealer).ToList();
                return mapper.Map<List<ADM_DEALER>, List<DealerMaster>>(dealers);
            }
        }

        /// <summary>
        /// Runs USP_GETDEALERBYUSERAREA with the user id and the TYPE string passed through
        /// unchanged. The rows are materialised as DealerMaster before the unit of work is
        /// disposed. GetAllDealerOfUserAreasByUserID calls a different procedure with the same two
        /// arguments.
        /// </summary>
        public List<DealerMaster> GetDealerOfUserAreasByUserID(int userId, string TYPE)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerMaster> dealerModel = uow.Repository<DealerMaster>().GetEntityByExecuteSql("USP_GETDEALERBYUSERAREA @USERID,@TYPE", new SqlParameter("@USERID", userId), new SqlParameter("@TYPE", TYPE)).ToList();
                return dealerModel;
            }
        }

        /// <summary>
        /// Returns all address rows of all dealers, default and non-default alike, mapped to
        /// DealerAddressMaster.
        /// </summary>
        public List<DealerAddressMaster> GetAllDealerAddressList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER_ADDRESS> dealerAddress = uow.Repository<ADM_DEALER_ADDRESS>().GetAll().ToList();
                return mapper.Map<List<ADM_DEALER_ADDRESS>, List<DealerAddressMaster>>(dealerAddress);
            }
        }

        /// <summary>
        /// Returns every address of one dealer, including non-default ones. An id with no addresses
        /// gives an empty list.
        /// </summary>
        public List<DealerAddressMaster> GetDealerAddressByDealerId(int DealerId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<ADM_DEALER_ADDRESS> dealerAddress = uow.Repository<ADM_DEALER_ADDRESS>().GetAll().Where(s => s.DEALER_ID == DealerId).ToList();
                return mapper.Map<List<ADM_DEALER_ADDRESS>, List<DealerAddressMaster>>(dealerAddress);
            }
        }

        /// <summary>
        /// Picks the dealer's address flagged IS_DEFAULT 'Y', the same flag the geography lookups
        /// use. If several rows carry the flag, no ordering is applied, so which one is returned is
        /// not fixed.
        /// </summary>
        public DealerAddressMaster GetDealerDafultAddressByDealerId(int dealerId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER_ADDRESS dealerAddress = uow.Repository<ADM_DEALER_ADDRESS>().GetAll().Where(s => s.DEALER_ID == dealerId && s.IS_DEFAULT == "Y").FirstOrDefault();
                DealerAddressMaster dealerAddrees = mapper.Map<ADM_DEALER_ADDRESS, DealerAddressMaster>(dealerAddress);
                return dealerAddrees;
            }
        }

        /// <summary>
        /// Passes four values unchanged to USP_GETCUSTOMERBYCITYID. All the city ids travel in the
        /// single string cityids, so the way several ids are packed into it must match what that
        /// procedure reads. The results are materialised as DealerMaster.
        /// </summary>
        public List<DealerMaster> GetDealerByCityIds(string datafor, string cityids, int ProspectTypeId, int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerMaster> dealerModel = uow.Repository<DealerMaster>().GetEntityByExecuteSql("USP_GETCUSTOMERBYCITYID @DataFor,@CITYIDS,@PROSPECTTYPEID,@USERID", 
                    new SqlParameter("@DataFor", datafor), new SqlParameter("@CITYIDS", cityids), new SqlParameter("@PROSPECTTYPEID", ProspectTypeId), new SqlParameter("@USERID", userId)).ToList();
                return dealerModel;
            }
        }

        /// <summary>
        /// Calls a separate procedure, USP_API_GETCUSTOMERBYCITYID, with the same four parameters
        /// as GetDealerByCityIds, but materialises the rows as Customer objects instead of
        /// DealerMaster.
        /// </summary>
        public List<Customer> GetAPICustomerByCityIds(string datafor, string cityids, int ProspectTypeId, int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<Customer> dealerModel = uow.Repository<Customer>().GetEntityByExecuteSql("USP_API_GETCUSTOMERBYCITYID @DataFor,@CITYIDS,@PROSPECTTYPEID,@USERID",
                    new SqlParameter("@DataFor", datafor), new SqlParameter("@CITYIDS", cityids), new SqlParameter("@PROSPECTTYPEID", ProspectTypeId), new SqlParameter("@USERID", userId)).ToList();
                return dealerModel;
            }
        }

        /// <summary>
        /// Sends one dealer record from SAPDealerMaster, plus its discount lines, to
        /// Sync_Dealer_Master_STG in a single call. Each field goes as its own scalar parameter,
        /// and the discounts go as the [dbo].[DISCOUNTDTL] table-valued parameter. The procedure's
        /// string result is ignored. The method returns 'Successfully saved' whenever the call
        /// completes, and any database error surfaces as an exception instead.
        /// </summary>
        public string insertSAPDealer(SAPDealerMaster model, DateTime syncDate, List<SAPDealerDiscountMaster> SAPDealerDiscountList)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                DataTable discountTable = new DataTable();

                // A null list leaves the table with no columns and no rows, and it is still sent
                // as @DISCOUNTDTL. A non-null but empty list sends the four columns with no rows.
                if (SAPDealerDiscountList != null)
                {
                    // Column order is the positional match for [dbo].[DISCOUNTDTL]; the loop below
                    // fills indexes 0 to 3 in this order.
                    discountTable.Columns.Add("PriceGroup", typeof(string));
                    discountTable.Columns.Add("Description", typeof(string));
                    discountTable.Columns.Add("Discount", typeof(decimal));
                    discountTable.Columns.Add("Segment", typeof(string));

                    foreach (var discountdata in SAPDealerDiscountList)
                    {
                        DataRow discountrow = discountTable.NewRow();
                        discountrow[0] = discountdata.PriceGroup;
                        discountrow[1] = discountdata.Description;
                        discountrow[2] = discountdata.Discount;
                        discountrow[3] = discountdata.Segment;

                        discountTable.Rows.Add(discountrow);
                    }
                }
                SqlParameter discountParameter = new SqlParameter("@DISCOUNTDTL", SqlDbType.Structured);
                discountParameter.TypeName = "[dbo].[DISCOUNTDTL]";
                discountParameter.Value = discountTable;

                // The placeholders are listed in the order the procedure receives its arguments,
                // since the text passes them by position. The \r\n sequences inside the literal
                // are just whitespace in the command. @organization receives SalesOrganization
                // again, the same value as @salesOrg. The ten category fields from @light to
                // @filter are always sent as empty strings.
                uow.ExecuteSqlForStringReturn("Sync_Dealer_Master_STG @salesOrg,@distributionChannel,@customerCode,@customerLinkage,@gstNo,@vendorCode,\r\n                       @vendorLinkage,@customerCreditLimit,@mobileNo,@email,@companyName,@companyAddress,@city,@pincode,@state,@country,@customerGroupCode,@customerGroupName,\r\n                       @searchTerm1,@eccNo,@exciseRegNo,@exciseRegRange,@exciseDiv,@exciseCommissionerate,@cstNo,@lstNo,@pan,@serviceTaxRegNo,@paymentTerms,@paymentTermsText,\r\n                       @reconAccount,@cmCode,@transportCode,@transportName,@freightTerms1,@freightTerms2,@freightAmount,@transportZone,@transportZoneName,@deletionFlag,\r\n                       @priceGroup,@priceGroupDescription,@unloadingPostring,@customerCreatedBy,@customerCreationDate,@lastCustomerChangesBy,@lastCustomerChangesDate,@cashMgmtAcc,\r\n                       @organization,@target,@light,@mirror,@horn,@electricals,@cable,@other,@cawling,@fendor,@bulb,@filter,@billingAddress,@PlantCode,@syncDate,@MainDealerCode,@DISCOUNTDTL", 
                            new SqlParameter("@salesOrg", model.SalesOrganization),
                            new SqlParameter("@distributionChannel", model.DistributionChannel),
                            new SqlParameter("@customerCode", model.CustomerCode),
                            new SqlParameter("@customerLinkage", model.CustomerLinkage),
                            new SqlParameter("@gstNo", model.GSTNumber),
                            new SqlParameter("@vendorCode", model.VendorCode),
                            new SqlParameter("@vendorLinkage", model.VendorLinkage),
                            new SqlParameter("@customerCreditLimit", model.CustomerCreditLimit),
                            new SqlParameter("@mobileNo", model.MobileNumber),
                            new SqlParameter("@email", model.Email),
                            new SqlParameter("@companyName", model.CompanyName),
                            new SqlParameter("@companyAddress", model.CompanyAddress),
                            new SqlParameter("@city", model.CompanyCity),
                            new SqlParameter("@pincode", model.PinCode),
                            new SqlParameter("@state", model.CompanyState),
                            new SqlParameter("@country", model.CompanyCountry),
                            new SqlParameter("@customerGroupCode", model.CustomerGroupCode),
                            new SqlParameter("@customerGroupName", model.CustomerGroupName),
                            new SqlParameter("@searchTerm1", model.SearchTerm1),
                            new SqlParameter("@eccNo", model.ECCNumber),
                            new SqlParameter("@exciseRegNo", model.ExciseRegistrationNumber),
                            new SqlParameter("@exciseRegRange", model.ExciseRegistrationRange),
                            new SqlParameter("@exciseDiv", model.ExciseDivision),
                            new SqlParameter("@exciseCommissionerate", model.ExciseCommissionerate),
                            new SqlParameter("@cstNo", model.CSTNumber),
                            new SqlParameter("@lstNo", model.LSTNumber),
                            new SqlParameter("@pan", model.PANNumber),
                            new SqlParameter("@serviceTaxRegNo", model.ServiceTaxRegistrationNumber),
                            new SqlParameter("@paymentTerms", model.PaymentTerms),
                            new SqlParameter("@paymentTermsText", model.PaymentTermsText),
                            new SqlParameter("@reconAccount", model.ReconAccount),
                            new SqlParameter("@cmCode", model.CMCode),
                            new SqlParameter("@transportCode", model.TransportCode),
                            new SqlParameter("@transportName", model.TransportName),
                            new SqlParameter("@freightTerms1", model.FreightTerm1),
                            new SqlParameter("@freightTerms2", model.FreightTerm2),
                            new SqlParameter("@freightAmount", model.FreightAmount),
                            new SqlParameter("@transportZone", model.TransportZone),
                            new SqlParameter("@transportZoneName", model.TransportZoneName),
                            new SqlParameter("@deletionFlag", model.DeletionFlag),
                            new SqlParameter("@priceGroup", model.PriceGroup),
                            new SqlParameter("@priceGroupDescription", model.PriceGroupDescription),
                            new SqlParameter("@unloadingPostring", model.UnloadingPostring),
                            new SqlParameter("@customerCreatedBy", model.CustomerCreatedBy),
                            new SqlParameter("@customerCreationDate", model.CustomerCreationDate),
                            new SqlParameter("@lastCustomerChangesBy", model.LastCustomerChangesBy),
                            new SqlParameter("@lastCustomerChangesDate", model.LastCustomerChangesDate),
                            new SqlParameter("@cashMgmtAcc", model.CashMgmtAccount),
                            new SqlParameter("@organization", model.SalesOrganization),
                            new SqlParameter("@target", model.Target),
                            new SqlParameter("@light", string.Empty),
                            new SqlParameter("@mirror", string.Empty),
                            new SqlParameter("@horn", string.Empty),
                            new SqlParameter("@electricals", string.Empty),
                            new SqlParameter("@cable", string.Empty),
                            new SqlParameter("@other", string.Empty),
                            new SqlParameter("@cawling", string.Empty),
                            new SqlParameter("@fendor", string.Empty),
                            new SqlParameter("@bulb", string.Empty),
                            new SqlParameter("@filter", string.Empty),
                            new SqlParameter("@billingAddress", model.BillingAddress),
                            new SqlParameter("@PlantCode", model.Plant),
                            new SqlParameter("@syncDate", syncDate),
                            new SqlParameter("@MainDealerCode", model.MainDealerCode),
                            discountParameter);

                return "Successfully saved";
            }
        }

        /// <summary>
        /// Reads one dealer's targets for a year straight from USP_TARGET_DEALERWISE as
        /// DealerTargetMaster rows, keyed by the dealer id and year passed in.
        /// </summary>
        public List<DealerTargetMaster> GetDealerTargetByDealerIdAndYear(int DealerId, int Year)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerTargetMaster> dealerTargetList = uow.Repository<DealerTargetMaster>().GetEntityByExecuteSql("USP_TARGET_DEALERWISE @DEALERID, @YEAR", new SqlParameter("@DEALERID", DealerId), new SqlParameter("@YEAR", Year)).ToList();
                return dealerTargetList;
            }
        }

        /// <summary>
        /// Returns the category breakdown of one dealer target. Each ADM_DEALER_CAT_TARGET row with
        /// this DEALERTARTGETID is mapped, and its MONTHLYTARGET is copied into
        /// CulmulativeDiscount. A row whose MONTHLYTARGET is null is left out entirely. For
        /// example, rows with targets 100, null and 250 give two entries, with CulmulativeDiscount
        /// 100 and 250. The catch block only rethrows.
        /// </summary>
        public List<CategoryDealerTargetMaster> CategoryWiseDealerTargetList(int DealerTargetId)
        {
            try
            {
                using (IUnitOfWork uow = new UnitOfWork())
                {
                    var categorytarget = uow.Repository<ADM_DEALER_CAT_TARGET>().GetAll().Where(m => m.DEALERTARTGETID.Value == DealerTargetId);

                    var result = (from cat in categorytarget
                                  select new { categoryDealerTarget = cat, culmulativediscount = (cat.MONTHLYTARGET) }).ToList();

                    List<CategoryDealerTargetMaster> CategoryDealerTargetList = new List<CategoryDealerTargetMaster>();
                    if (result != null)
                    {
                        foreach (var data in result)
                        {
                            CategoryDealerTargetMaster catdealerTarget = mapper.Map<ADM_DEALER_CAT_TARGET, CategoryDealerTargetMaster>(data.categoryDealerTarget);
                            if (data.culmulativediscount.HasValue)
                            {
                                catdealerTarget.CulmulativeDiscount = data.culmulativediscount.Value;
                                CategoryDealerTargetList.Add(catdealerTarget);
                            }
                        }
                    }
                    return CategoryDealerTargetList;
                }
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        public DataSet GetDealerDataset(int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                return uow.GetDataSetByExecuteSql("USP_GETALLDEALERBYPLANT", new SqlParameter("@USERID", userId));
            }
        }

        /// <summary>
        /// Reads transporters into DealerMaster, the same type used for dealers, from
        /// USP_GETTRANSEPORTER filtered by plant id.
        /// </summary>
        public List<DealerMaster> GetAllTransporters(int plantId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerMaster> transporters = uow.Repository<DealerMaster>().GetEntityByExecuteSql("USP_GETTRANSEPORTER @PLANTID", new SqlParameter("@PLANTID", plantId)).ToList();
                return transporters;
            }
        }

        /// <summary>
        /// Returns the dealer with the highest DEALER_ID. The blank ADM_DEALER created first is
        /// replaced by the FirstOrDefault result, which is null when the table has no rows. In that
        /// case the mapping runs from null, not from the blank entity.
        /// </summary>
        public DealerMaster GetLastDealerDetail()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                ADM_DEALER dealer = new ADM_DEALER();
                if (uow.Repository<ADM_DEALER>().GetAll() != null)
                {
                    dealer = uow.Repository<ADM_DEALER>().GetAll().OrderByDescending(m => m.DEALER_ID).FirstOrDefault();
                }
                return mapper.Map<ADM_DEALER, DealerMaster>(dealer);
            }
        }

        /// <summary>
        /// Takes the same arguments as GetDealerOfUserAreasByUserID but calls
        /// USP_GETALLDEALERBYUSERAREA instead. Which rows come back is up to that procedure.
        /// </summary>
        public List<DealerMaster> GetAllDealerOfUserAreasByUserID(int userId, string type)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<DealerMaster> dealerModel = uow.Repository<DealerMaster>().GetEntityByExecuteSql("USP_GETALLDEALERBYUSERAREA @USERID,@TYPE", new SqlParameter("@USERID", userId), new SqlParameter("@TYPE", type)).ToList();
                return dealerModel;
            }
        }

    }
}
