/*
 * Reads and writes department rows for the business layer, translating between the
 * DepartmentMaster business object and the CM_DEPARTMENT entity with one shared AutoMapper
 * instance. Every method opens its own unit of work in a using block, so each call gets a fresh
 * context that is disposed before it returns, and nothing is kept between calls. Writes map the
 * argument to an entity, hand it to the repository and call Save. Reads fetch entities and map
 * them back.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    public class DepartmentDB : IDepartmentDB
    {
        /// <summary>
        /// Static and taken from MapperSetting, so all instances of this class share one mapper
        /// configuration.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Function to AddDepartment
        /// </summary>
        /// <param name="department"></param>
        public void AddDepartment(DepartmentMaster department)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var mstDepartment = mapper.Map<CM_DEPARTMENT>(department);
                uow.Repository<CM_DEPARTMENT>().Insert(mstDepartment);
                uow.Save();
            }
        }

        /// <summary>
        /// Update the Department
        /// </summary>
        /// <param name="departmentmaster"></param>
        public void UpdateDepartment(DepartmentMaster departmentmaster)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The entity is built from the argument rather than loaded first, so whatever id
                // and fields the caller passes are what reach the repository's Update.
                var mstdepartment = mapper.Map<CM_DEPARTMENT>(departmentmaster);
                uow.Repository<CM_DEPARTMENT>().Update(mstdepartment);
                uow.Save();       
            }
        }

        /// <summary>
        /// Function to GetByDepartmentId
        /// </summary>
        /// <param name="DepartmentId"></param>
        /// <returns></returns>
        public DepartmentMaster GetByDepartmentId(int DepartmentId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var department = uow.Repository<CM_DEPARTMENT>().GetById(DepartmentId);
                return mapper.Map<DepartmentMaster>(department);
            }
        }

        /// <summary>
        /// Function to GetAllDepartment
        /// </summary>
        /// <returns></returns>
        public List<DepartmentMaster> GetAllDepartment()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var lst = uow.Repository<CM_DEPARTMENT>().GetAll().ToList();
                // ToList has already run the query, so the mapping works on loaded rows before the
                // unit of work is disposed.
                return mapper.Map<List<CM_DEPARTMENT>, List<DepartmentMaster>>(lst);

            }
        }

        /// <summary>
        /// Function to Check whether DepartmentName allow to save
        /// </summary>
        /// <param name="departmentName"></param>
        /// <returns></returns>
        public bool IsDepartmentNameAllow(string departmentName, int departmentId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Returns true when some other department already has this exact name. The id test
                // leaves out the row being edited: renaming department 4 to its own current name
                // finds no other row and returns false. For a new record, an id that no row has
                // makes the check cover every row.
                CM_DEPARTMENT department = uow.Repository<CM_DEPARTMENT>().GetAll().Where(m => (m.DEPARTMENTNAME == departmentName) && (m.DEPARTMENT_ID != departmentId)).FirstOrDefault();
                bool result = false;
                if (department != null)
                {
                    result = true;
                }               
                return result;
            }
        }

        public List<DepartmentMaster> GetAllDepartmentByStatus(string status)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var lst = uow.Repository<CM_DEPARTMENT>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_DEPARTMENT>, List<DepartmentMaster>>(lst);

            }
        }
    }
}
