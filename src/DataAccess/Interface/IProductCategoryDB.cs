/*
 * Declares list, add, update and lookup operations for ProductCategoryMaster, with filters by
 * status text and by segment id.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IProductCategoryDB
    {
        List<ProductCategoryMaster> GetAllProductCategoryList();

        void AddProductCategory(ProductCategoryMaster productcategory);

        void UpdateProductCategory(ProductCategoryMaster productcategorymaster);

        ProductCategoryMaster GetByProductCategoryId(int ProductCategoryId);

        List<ProductCategoryMaster> GetAllProductCategoryByStatus(string status);

        /// <summary>
        /// Takes a segment id, the same kind of id that ISegmentDB.GetBySegmentId takes.
        /// </summary>
        List<ProductCategoryMaster> GetProductCategoryBySegmentId(int SegmentId);
    }
}
