/*
 * Reads and writes prospects, meaning a header row with address rows and product-category discount
 * rows, plus prospect types, converting between the BusinessObject types and the data-model types
 * through one shared AutoMapper instance. Every method opens its own unit of work in a using block
 * and disposes it before returning, so no database context lives from one call to the next.
 * Inserts attach the child rows to the header and commit with one Save, while updates insert the
 * incoming children afresh after a stored procedure call. Some lookups run stored procedures
 * through GetEntityByExecuteSql, and the grid method filters, sorts and pages its rows in memory.
 */
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using DataTables.Mvc;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace DataAccess.Entities
{
    /// <summary>
    /// Holds no instance fields; the static mapper is the only state its methods share.
    /// </summary>
    public class ProspectDB : IProspectDB
    {
        /// <summary>
        /// Read once when the type initialises and reused by every method, so maps for each type
        /// pair used below must already be set up in MapperSetting.
        /// </summary>
        static AutoMapper.IMapper mapper = MapperSetting.Current.Setting;
        /// <summary>
        /// Maps all three inputs and sets the mapped addresses and categories as the header's
        /// collections before Insert, so the children are added through the header rather than
        /// through their own repositories.
        /// </summary>
        public void AddProspect(ProspectMaster prospect, List<ProspectAddressMaster> prospectAddress, List<ProspectProductCategoryMaster> ProspectProduct)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                //Add prospect Master
                PROSPECT_HDR objmap = mapper.Map<ProspectMaster, PROSPECT_HDR>(prospect);

                //Add prospect Addresses
                List<PROSPECT_ADDRESS> prospectaddressmap = mapper.Map<List<ProspectAddressMaster>, List<PROSPECT_ADDRESS>>(prospectAddress);
                //Add prospect Prodcut Category
                List<PROSPECT_PRODUCTCATEGORY> prospectproductcategorymap = mapper.Map<List<ProspectProductCategoryMaster>, List<PROSPECT_PRODUCTCATEGORY>>(ProspectProduct);

                objmap.PROSPECT_ADDRESS = prospectaddressmap;
                objmap.PROSPECT_PRODUCTCATEGORY = prospectproductcategorymap;
                // Every newly added prospect gets "Y" here, whatever value the caller put in this
                // field.
                objmap.APNTD_FLAG = "Y";

                uow.Repository<PROSPECT_HDR>().Insert(objmap);
                try
                {
                    // Nothing is written until Save, and any exception it raises goes to the
                    // caller unchanged.
                    uow.Save();
                }
                catch (Exception)
                {
                    throw;
                }
            }

        }
        /// <summary>
        /// Children are not merged: the incoming address and category lists are inserted as new
        /// rows with InsertRange. The caller must therefore pass the full current set, and this
        /// relies on the procedure first clearing the prospect's existing child rows.
        /// </summary>
        public void UpdateProspect(ProspectMaster prospectmaster, List<ProspectAddressMaster> prospectAddress, List<ProspectProductCategoryMaster> ProspectProduct)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                //Add prospect Master
                PROSPECT_HDR objprospecthdr = mapper.Map<ProspectMaster, PROSPECT_HDR>(prospectmaster);
                uow.Repository<PROSPECT_HDR>().Update(objprospecthdr);

                // The prospect key comes from the business object, so PROSPECT_ID must be set on
                // the incoming header.
                uow.ExecuteSql("usp_PROSPECT_DeleteAddressAndCategoryByProspectID @ProspectId",
                    new SqlParameter("@ProspectId", prospectmaster.PROSPECT_ID));


                //Add prospect Addresses
                List<PROSPECT_ADDRESS> prospectaddressmap = mapper.Map<List<ProspectAddressMaster>, List<PROSPECT_ADDRESS>>(prospectAddress);
                uow.Repository<PROSPECT_ADDRESS>().InsertRange(prospectaddressmap);

                //Add prospect Prodcut Category
                List<PROSPECT_PRODUCTCATEGORY> prospectproductcategorymap = mapper.Map<List<ProspectProductCategoryMaster>, List<PROSPECT_PRODUCTCATEGORY>>(ProspectProduct);
                uow.Repository<PROSPECT_PRODUCTCATEGORY>().InsertRange(prospectproductcategorymap);


                // Commits the header update and both inserted lists together.
                uow.Save();
            }

        }
        /// <summary>
        /// Looks the header up by key and maps it with explicit source and target types.
        /// </summary>
        public ProspectMaster GetByProspectId(int ProspectId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                PROSPECT_HDR objmap = uow.Repository<PROSPECT_HDR>().GetById(ProspectId);
                return mapper.Map<PROSPECT_HDR, ProspectMaster>(objmap);
            }
        }
        /// <summary>
        /// Counts prospects whose type has the same PROSPECTTYPECODE as the given type and appends
        /// that count plus one. For example, code "ABC" with 4 matching prospects gives "ABC_5".
        /// The type id must exist, since its code is read from the mapped type.
        /// </summary>
        public string GetNewProspectCode(int ProspectTypeId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                CM_PROSPECT_TYPE objprospecttype = uow.Repository<CM_PROSPECT_TYPE>().GetById(ProspectTypeId);
                ProspectTypeMaster prospectType = mapper.Map<CM_PROSPECT_TYPE, ProspectTypeMaster>(objprospecttype);
                int prospectcount;
                // The count runs in a second unit of work, opened inside the first.
                using (IUnitOfWork uow1 = new UnitOfWork())
                {
                    // Matching is done on the type code, not the type id, so types sharing a code
                    // share one sequence; rows are brought back with ToList and counted in memory.
                    prospectcount = uow1.Repository<PROSPECT_HDR>().GetAll()
                    .Join(uow1.Repository<CM_PROSPECT_TYPE>().GetAll(),
                    p => p.PROSPECTTYPE_ID, pt => pt.PROSPECTTYPE_ID, (p, pt) => new { p, pt })
                    .Where(h => h.pt.PROSPECTTYPECODE == prospectType.PROSPECTTYPECODE).Select(t => new { t.p.PROSPECTCODE }).ToList().Count();
                }
                return prospectType.PROSPECTTYPECODE + "_" + (prospectcount + 1);
            }
        }
        /// <summary>
        /// Returns every header row with no filter, mapped as one list.
        /// </summary>
        public List<ProspectMaster> GetAllProspectList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<PROSPECT_HDR> objList = uow.Repository<PROSPECT_HDR>().GetAll().ToList();
                return mapper.Map<List<PROSPECT_HDR>, List<ProspectMaster>>(objList);
            }
        }
        /// <summary>
        /// Serves a DataTables grid. totalCount is the procedure's row count for the user before
        /// searching, and filteredCount is the count after searching. The method then sorts and
        /// pages the filtered list, so both counts refer to the unpaged list.
        /// </summary>
        public List<ProspectMaster> GetProspectList_Querable(IDataTablesRequest requestModel, int userId, ref int filteredCount, ref int totalCount)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var SqlParam = new SqlParameter("@USERID", userId);
                List<ProspectMaster> objList = uow.Repository<ProspectMaster>().GetEntityByExecuteSql("USP_GETPROSPECTBYPLANT @USERID", SqlParam).ToList();
                totalCount = objList.Count();
                // The search is an ordinal, case-sensitive substring match across code, name, type
                // name, active flag, phone and email. Null text fields become "" and so never
                // match a non-empty term, while the phone is matched through its ToString text.
                if (requestModel.Search.Value != string.Empty)
                {
                    string filterby = requestModel.Search.Value.Trim();
                    objList = objList.Where(p => (p.PROSPECTCODE ?? "").Contains(filterby) || (p.PROSPECTNAME ?? "").Contains(filterby) ||
                    (p.ProspectTypeName ?? "").Contains(filterby) || (p.ISACTIVE ?? "").Contains(filterby) || p.PROSPECTPHONENO.ToString().Contains(filterby) ||
                    (p.PROSPECT_EMAILID ?? "").Contains(filterby)
                    ).ToList();
                }
                filteredCount = objList.Count();
                // Keeps only columns whose Data names a property of ProspectMaster, so blank or
                // unknown column names never reach the Dynamic LINQ OrderBy string.
                var orderedColumns = requestModel.Columns.GetSortedColumns().Where(c => typeof(ProspectMaster).GetProperty(c.Data ?? "") != null);
                string sortbycolumn = string.Empty;
                foreach (var item in orderedColumns)
                {
                    // Joins the sort terms with commas. For example, name descending then code
                    // ascending gives "PROSPECTNAME desc,PROSPECTCODE asc".
                    sortbycolumn += sortbycolumn != string.Empty ? "," : "";
                    sortbycolumn += item.Data + (item.SortDirection == DataTables.Mvc.Column.OrderDirection.Ascendant ? " asc" : " desc");
                }
                // With no usable sort column, the list is ordered by PROSPECTCODE ascending.
                objList = objList.AsQueryable().OrderBy(sortbycolumn == string.Empty ? "PROSPECTCODE asc" : sortbycolumn).ToList();
                // With Start 20 and Length 10, rows 21 to 30 of the sorted, filtered list are
                // returned.
                objList = objList.Skip(requestModel.Start).Take(requestModel.Length).ToList();
                return objList.ToList();
            }
        }
        public List<ProspectTypeMaster> GetAllActiveProspectType()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                //Active Prospect Type
                List<CM_PROSPECT_TYPE> objList = uow.Repository<CM_PROSPECT_TYPE>().GetAll().Where(m => m.ISACTIVE == "Y").ToList();
                return mapper.Map<List<CM_PROSPECT_TYPE>, List<ProspectTypeMaster>>(objList);
            }
        }
        public List<ProspectAddressMaster> GetAllProspectAddressList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Returns every address row for all prospects.
                List<PROSPECT_ADDRESS> objList = uow.Repository<PROSPECT_ADDRESS>().GetAll().ToList();
                return mapper.Map<List<PROSPECT_ADDRESS>, List<ProspectAddressMaster>>(objList);
            }
        }
        public List<ProspectAddressMaster> GetProspectAddressByProspectId(int ProspectId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<PROSPECT_ADDRESS> objList = uow.Repository<PROSPECT_ADDRESS>().GetAll().Where(m => m.PROSPECT_ID == ProspectId).ToList();
                return mapper.Map<List<PROSPECT_ADDRESS>, List<ProspectAddressMaster>>(objList);
            }
        }
        /// <summary>
        /// Builds one entry per active product category, with discount 0 and
        /// ProspectProdCategory_Id 0, meaning no saved prospect link yet.
        /// </summary>
        public List<ProspectProductCategoryMaster> GetAllProspectProductCategoryList()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<CM_PRODUCT_CATEGORY> objList = uow.Repository<CM_PRODUCT_CATEGORY>().GetAll().Where(pc => pc.ISACTIVE == "Y").ToList();
                List<ProspectProductCategoryMaster> objCatList = new List<ProspectProductCategoryMaster>();
                foreach (var item in objList)
                {
                    ProspectProductCategoryMaster objCat = new ProspectProductCategoryMaster();
                    objCat.ProductCategory_Id = item.PRODUCTCATEGORY_ID;
                    objCat.CategoryName = item.CATEGORYNAME;
                    objCat.DiscountPercentage = 0;
                    objCat.ProspectProdCategory_Id = 0;
                    objCatList.Add(objCat);
                }
                return objCatList;
            }
        }
        /// <summary>
        /// Left-joins every product category, with no active filter here, to this prospect's link
        /// rows. Categories with no link come back with discount 0 and link id 0.
        /// </summary>
        public List<ProspectProductCategoryMaster> GetProspectProductCategoryByProspectId(int ProspectId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // DefaultIfEmpty keeps categories that have no link for this prospect. Distinct
                // then compares the anonymous rows by value, so two links to one category with
                // different discounts both stay.
                var objProperCatList = uow.Repository<CM_PRODUCT_CATEGORY>().GetAll()
                .GroupJoin(uow.Repository<PROSPECT_PRODUCTCATEGORY>().GetAll(),
                p => p.PRODUCTCATEGORY_ID, ps => ps.PRODUCTCATEGORY_ID, (p, ps) => new { p, ps })
                .SelectMany(
                h => h.ps.Where(f => f.PROSPECT_ID == ProspectId).DefaultIfEmpty(),
                (x, t) => new { ProductCategory = x.p, CategoryDiscount = t.DISCOUNTPERCENTAGE, ProspectProdCategory_Id = (int?)t.PROSPECTPRODCATEGORY_ID })
                .ToList().Distinct();

                List<ProspectProductCategoryMaster> objCatList = new List<ProspectProductCategoryMaster>();
                foreach (var item in objProperCatList)
                {
                    if (item.ProductCategory != null)
                    {
                        ProspectProductCategoryMaster objCat = new ProspectProductCategoryMaster();
                        objCat.ProductCategory_Id = item.ProductCategory.PRODUCTCATEGORY_ID;
                        objCat.CategoryName = item.ProductCategory.CATEGORYNAME;
                        // A missing link gives null here, which becomes 0. For example, an
                        // unlinked category yields discount 0 and link id 0.
                        objCat.DiscountPercentage = item.CategoryDiscount == null ? 0 : item.CategoryDiscount.Value;
                        objCat.ProspectProdCategory_Id = item.ProspectProdCategory_Id == null ? 0 : item.ProspectProdCategory_Id.Value;
                        objCatList.Add(objCat);
                    }
                }
                return objCatList;
            }
        }
        /// <summary>
        /// Returns prospects flagged "Y" whose type matches prospectTypeId. The join on type id
        /// makes filtering on the joined type row the same as filtering on the prospect's own type
        /// id.
        /// </summary>
        public List<ProspectMaster> GetAllActiveProspectByProspectType(int prospectTypeId)
        {

            List<ProspectMaster> objList = new List<ProspectMaster>();
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var proslist = uow.Repository<PROSPECT_HDR>().GetAll()
                .Join(uow.Repository<CM_PROSPECT_TYPE>().GetAll(),
                prospect => prospect.PROSPECTTYPE_ID, prospectType => prospectType.PROSPECTTYPE_ID, (prospect, prospectType) => new { prospect, prospectType })
                .Where(h => h.prospectType.PROSPECTTYPE_ID == prospectTypeId && h.prospect.ISACTIVE == "Y")
                .Select(p => new
                {
                    prospect = p.prospect
                }).ToList();
                foreach (var item in proslist)
                {
                    // Only the prospect half of each joined pair is mapped; the type row serves
                    // just the filter.
                    ProspectMaster objitem = mapper.Map<Model.PROSPECT_HDR, ProspectMaster>(item.prospect);
                    objList.Add(objitem);
                }
                return objList;
            }



        }
        /// <summary>
        /// Same lookup as GetByProspectId, but lets the mapper take the source type from the
        /// runtime object.
        /// </summary>
        public ProspectMaster GetProspectByProspectId(int prospectId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var objProspect = uow.Repository<PROSPECT_HDR>().GetById(prospectId);
                return mapper.Map<ProspectMaster>(objProspect);
            }
        }
        public List<ProspectTypeMaster> GetAllProspectTypeByUserId(int UserId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Active prospect types that survive this inner join with ADM_USER are mapped one
                // by one into the result.
                var prospecttypelist = uow.Repository<CM_PROSPECT_TYPE>().GetAll()
                .Join(uow.Repository<ADM_USER>().GetAll(),
                prospect => prospect.PROSPECTTYPE_ID, user => user.USER_ID, (prospect, user) => new { prospect, user })
                .Where(h => h.prospect.ISACTIVE == "Y")
                .Select(p => new
                {
                    ProspectType = p.prospect
                }).ToList();
                List<ProspectTypeMaster> objProspectType = new List<ProspectTypeMaster>();
                foreach (var prospecttype in prospecttypelist)
                {
                    ProspectTypeMaster objlist = mapper.Map<DataAccess.Model.CM_PROSPECT_TYPE, ProspectTypeMaster>(prospecttype.ProspectType);
                    objProspectType.Add(objlist);
                }
                return objProspectType;
            }
        }
        public List<ProspectMaster> GetAllProspectByProspectTypeandCityId(int prospectTypeId, int CityId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var paramCityId = new SqlParameter("@CITYID", CityId);
                var paramUserType = new SqlParameter("@USERTYPE", prospectTypeId);
                return uow.Repository<ProspectMaster>().GetEntityByExecuteSql("USP_GETCUSTOMERSBYUSERTYPECITY @CITYID,@USERTYPE", paramCityId, paramUserType).ToList();
            }
        }
        /// <summary>
        /// Parameters are bound by position in this order. cityids goes as one string, so any list
        /// format it needs is fixed by the procedure.
        /// </summary>
        public List<ProspectMaster> GetCustomerByCityIds(string datafor, string cityids, int ProspectTypeId, int userId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var paramDataFor = new SqlParameter("@DataFor", datafor);
                var paramCITYIDS = new SqlParameter("@CITYIDS", cityids);
                var paramUserType = new SqlParameter("@PROSPECTTYPEID", ProspectTypeId);
                var paramUserid = new SqlParameter("@USERID", userId);
                return uow.Repository<ProspectMaster>().GetEntityByExecuteSql("USP_GETCUSTOMERBYCITYID @DataFor,@CITYIDS,@PROSPECTTYPEID,@USERID", paramDataFor, paramCITYIDS, paramUserType, paramUserid).ToList();
            }
        }

        /// <summary>
        /// Passes UserType as a string and maps the procedure's rows to Customer instead of
        /// ProspectMaster.
        /// </summary>
        public List<Customer> GetAllCustomerByCityId(int CityId, string UserType)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var paramCityId = new SqlParameter("@CITYID", CityId);
                var paramUserType = new SqlParameter("@USERTYPE", UserType);
                return uow.Repository<Customer>().GetEntityByExecuteSql("USP_GETCUSTOMERSBYUSERTYPECITY @CITYID,@USERTYPE", paramCityId, paramUserType).ToList();
            }
        }
    }
}
