/*
 * Reads and writes designation rows, mapping between DesignationMaster and the CM_DESIGNATION
 * entity with one shared AutoMapper instance. Each method opens and disposes its own unit of work,
 * so calls share no context. Besides add, update and the plain lookups, it offers a
 * status-filtered list. It also has a variant that leaves out designations already referenced by
 * active travel-norm headers.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    public class DesignationDB : IDesignationDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Function to AddDesignation
        /// </summary>
        /// <param name="designation"></param>
        public void AddDesignation(DesignationMaster designation)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var mstDesignation = mapper.Map<CM_DESIGNATION>(designation);
                uow.Repository<CM_DESIGNATION>().Insert(mstDesignation);
                uow.Save();
            }
        }

        /// <summary>
        /// Function to UpdateDesignation
        /// </summary>
        /// <param name="designation"></param>
        public void UpdateDesignation(DesignationMaster designation)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The argument is mapped into a new entity rather than a loaded one, so its id and
                // fields are exactly what the repository receives.
                var mstDesignation = mapper.Map<CM_DESIGNATION>(designation);
                uow.Repository<CM_DESIGNATION>().Update(mstDesignation);
                uow.Save();
            }
        }

        /// <summary>
        /// Function to GetByDesignationId
        /// </summary>
        /// <param name="DesignationId"></param>
        /// <returns></returns>
        public DesignationMaster GetByDesignationId(int DesignationId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var designation = uow.Repository<CM_DESIGNATION>().GetById(DesignationId);
                return mapper.Map<DesignationMaster>(designation);
            }
        }

        /// <summary>
        /// Function to GetAllDesignation
        /// </summary>
        /// <returns></returns>
        public List<DesignationMaster> GetAllDesignation()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var lst = uow.Repository<CM_DESIGNATION>().GetAll().ToList();
                return mapper.Map<List<CM_DESIGNATION>, List<DesignationMaster>>(lst);

            }
        }

        /// <summary>
        /// Check whether Designationname allow to save
        /// </summary>
        /// <param name="designationname"></param>
        /// <returns></returns>
        public bool IsDesignationNameAllow(string designationname, int designationId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // True means another designation, with a different id, already uses this name.
                // Leaving out the record's own id lets it keep its name when updated.
                CM_DESIGNATION designation = uow.Repository<CM_DESIGNATION>().GetAll().Where(m => m.DESIGNATIONNAME == designationname && m.DESIGNATION_ID != designationId).FirstOrDefault();
                bool result = false;
                if (designation != null)
                {
                    result = true;
                }               
                return result;
            }
        }

        public List<DesignationMaster> GetAllDesignationByStatus(string status)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // A null or empty status compares ISACTIVE with itself instead of with status, so
                // no status filter is applied. Status "Y" keeps only rows whose ISACTIVE is "Y".
                var lst = uow.Repository<CM_DESIGNATION>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_DESIGNATION>, List<DesignationMaster>>(lst);

            }
        }

        public List<DesignationMaster> GetDesignationListByStatus(string status)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // These are the designation ids of every active travel-norm header, gathered
                // whatever the status argument is. These ids are the ones to hide.
                List<int?> exculdeDesignation = uow.Repository<TRAVELNORMS_HDR>().GetAll().Where(m => m.ISACTIVE == "Y").Select(m=>m.DESIGNATIONID).ToList();

                var lst = uow.Repository<CM_DESIGNATION>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();

                // This runs on the in-memory list, and each DESIGNATION_ID is compared against the
                // nullable header ids. For example, active headers for designations 3 and 5 drop
                // those two from the result. Headers with a null id or an inactive flag hide
                // nothing.
                lst = lst.Where(i=>! exculdeDesignation.Contains(i.DESIGNATION_ID)).ToList();
                return mapper.Map<List<CM_DESIGNATION>, List<DesignationMaster>>(lst); 
            }
        }
    }
}
