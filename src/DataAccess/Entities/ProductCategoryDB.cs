/*
 * Stores and reads product categories in CM_PRODUCT_CATEGORY, mapping ProductCategoryMaster
 * objects to and from the entity model with the shared static AutoMapper instance. Writes map the
 * whole input object and save it once inside a single unit of work. Reads fetch by id, by segment,
 * all rows, or by ISACTIVE status. Each read turns its query into a list before its unit of work
 * is disposed.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using System.Collections.Generic;
using System.Linq;
using Model = DataAccess.Model;

namespace DataAccess.Entities
{
    public class ProductCategoryDB : IProductCategoryDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        public void AddProductCategory(ProductCategoryMaster productcategory)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                
                Model.CM_PRODUCT_CATEGORY productModel = mapper.Map<ProductCategoryMaster, Model.CM_PRODUCT_CATEGORY>(productcategory);

                unitOfWork.Repository<Model.CM_PRODUCT_CATEGORY>().Insert(productModel);
                unitOfWork.Save();

                
            }
        }

        public void UpdateProductCategory(ProductCategoryMaster productcategorymaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Builds a new entity from the input rather than loading the stored row, then
                // hands it to the repository's Update and saves.
                Model.CM_PRODUCT_CATEGORY objproductcategory = mapper.Map<ProductCategoryMaster, Model.CM_PRODUCT_CATEGORY>(productcategorymaster);
                unitOfWork.Repository<Model.CM_PRODUCT_CATEGORY>().Update(objproductcategory);
                unitOfWork.Save();
            }
        }

        public ProductCategoryMaster GetByProductCategoryId(int ProductCategoryId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.CM_PRODUCT_CATEGORY model = unitOfWork.Repository<Model.CM_PRODUCT_CATEGORY>().GetById(ProductCategoryId);
                return mapper.Map<Model.CM_PRODUCT_CATEGORY, ProductCategoryMaster>(model);
            }
        }

        public List<ProductCategoryMaster> GetProductCategoryBySegmentId(int SegmentId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Each row is wrapped in an anonymous object and mapped one at a time below; the
                // result matches mapping the whole list at once, and a segment with no categories
                // gives an empty list.
                var query = from pd in unitOfWork.Repository<Model.CM_PRODUCT_CATEGORY>().GetAll()
                            where pd.SEGMENT_ID == SegmentId
                            select new { ProductCategorList = pd };

                List<ProductCategoryMaster> result = new List<ProductCategoryMaster>();
                // ToList runs the query here, while the unit of work is still open.
                foreach (var pList in query.ToList())
                {
                    ProductCategoryMaster PCategorymaster = mapper.Map<Model.CM_PRODUCT_CATEGORY, ProductCategoryMaster>(pList.ProductCategorList);
                    result.Add(PCategorymaster);
                }

                return result;
            }

        }

        public List<ProductCategoryMaster> GetAllProductCategoryList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<Model.CM_PRODUCT_CATEGORY> getList = unitOfWork.Repository<Model.CM_PRODUCT_CATEGORY>().GetAll().ToList();
                return mapper.Map<List<Model.CM_PRODUCT_CATEGORY>, List<ProductCategoryMaster>>(getList);
            }
        }

        public List<ProductCategoryMaster> GetAllProductCategoryByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status makes the condition compare ISACTIVE with itself, which
                // removes the status filter; status "Y" keeps only rows whose ISACTIVE is "Y".
                List<Model.CM_PRODUCT_CATEGORY> getList = unitOfWork.Repository<Model.CM_PRODUCT_CATEGORY>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<Model.CM_PRODUCT_CATEGORY>, List<ProductCategoryMaster>>(getList);
            }
        }
    }
}
