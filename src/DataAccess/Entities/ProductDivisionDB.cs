/*
 * Inserts, updates and reads product divisions in MST_PRODUCT_DIVISION, mapping
 * ProductDivisionMaster objects to and from entities with a static mapper shared by all instances.
 * Each write maps the whole input, runs in its own unit of work and calls Save once. Reads look up
 * one division by id, list all rows, or filter on ISACTIVE, materialising results before the unit
 * of work is disposed.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using Model = DataAccess.Model;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    public class ProductDivisionDB : IProductDivisionDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;
        public void AddProductDivision(ProductDivisionMaster productmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.MST_PRODUCT_DIVISION productmodel = mapper.Map<ProductDivisionMaster, Model.MST_PRODUCT_DIVISION>(productmaster);

                unitOfWork.Repository<Model.MST_PRODUCT_DIVISION>().Insert(productmodel);
                unitOfWork.Save();
            }
        }

        public void UpdateProductDivision(ProductDivisionMaster productmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.MST_PRODUCT_DIVISION productmodel = mapper.Map<ProductDivisionMaster, Model.MST_PRODUCT_DIVISION>(productmaster);
                unitOfWork.Repository<Model.MST_PRODUCT_DIVISION>().Update(productmodel);
                unitOfWork.Save();
            }
        }

        public ProductDivisionMaster GetByProductDivisionId(int ProductDivisionId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The repository lookup's result goes straight to the mapper, with no separate
                // handling for an id that matches no row.
                Model.MST_PRODUCT_DIVISION model = unitOfWork.Repository<Model.MST_PRODUCT_DIVISION>().GetById(ProductDivisionId);
                return mapper.Map<Model.MST_PRODUCT_DIVISION, ProductDivisionMaster>(model);
            }
        }

        public List<ProductDivisionMaster> GetAllProductDivisionList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Loads the whole table with no filter and maps it in one call.
                List<Model.MST_PRODUCT_DIVISION> getList = unitOfWork.Repository<Model.MST_PRODUCT_DIVISION>().GetAll().ToList();
                return mapper.Map<List<Model.MST_PRODUCT_DIVISION>, List<ProductDivisionMaster>>(getList);
            }
        }


        public List<ProductDivisionMaster> GetAllProductDivisionByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status makes the test compare ISACTIVE with itself, dropping the
                // filter; status "N" keeps only rows whose ISACTIVE is "N".
                List<Model.MST_PRODUCT_DIVISION> getList = unitOfWork.Repository<Model.MST_PRODUCT_DIVISION>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<Model.MST_PRODUCT_DIVISION>, List<ProductDivisionMaster>>(getList);
            }
        }
    }
}
