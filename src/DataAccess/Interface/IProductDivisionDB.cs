/*
 * Declares list, add, update and lookup operations for ProductDivisionMaster records, plus a list
 * filtered by status text, in the same shape as the product category contract.
 */
using BusinessObject;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IProductDivisionDB
    {
        List<ProductDivisionMaster> GetAllProductDivisionList();

        void AddProductDivision(ProductDivisionMaster productmaster);

        void UpdateProductDivision(ProductDivisionMaster productmaster);

        ProductDivisionMaster GetByProductDivisionId(int ProductDivisionId);

        List<ProductDivisionMaster> GetAllProductDivisionByStatus(string status);

    }
}
