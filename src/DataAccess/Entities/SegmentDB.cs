using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    /// <summary>
    /// Reads and writes CM_SEGMENT rows through AutoMapper. Each call uses its own unit of work and
    /// saves before returning.
    /// </summary>
    public class SegmentDB : ISegmentDB
    {
        // create mapper object
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Add Segment record in database
        /// </summary>
        /// <param name="segment">The Segment information</param>
        /// <returns></returns>
        public void AddSegment(SegmentMaster segment)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The mapped entity is inserted and committed in the same call, so a failing Save
                // leaves nothing behind.
                CM_SEGMENT masterSegment = mapper.Map<SegmentMaster, CM_SEGMENT>(segment);
                uow.Repository<CM_SEGMENT>().Insert(masterSegment);
                uow.Save();
            }

        }

        /// <summary>
        /// Update Segment Map record in database
        /// </summary>
        /// <param name="segmentmaster">The Segment information</param>
        /// <returns></returns>
        public void UpdateSegment(SegmentMaster segmentmaster)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                CM_SEGMENT masterSegment = mapper.Map<SegmentMaster, CM_SEGMENT>(segmentmaster);
                // The whole mapped entity is passed to Update, so any field left unset on the
                // input is sent as well.
                uow.Repository<CM_SEGMENT>().Update(masterSegment);
                uow.Save();
            }
        }

        /// <summary>
        /// Search Segment by segment Id
        /// </summary>
        /// <param name="SegmentId">The segment Id</param>
        /// <returns></returns>
        public SegmentMaster GetBySegmentId(int SegmentId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Mapping happens before the unit of work is disposed.
                CM_SEGMENT masterSegment = uow.Repository<CM_SEGMENT>().GetById(SegmentId);
                return mapper.Map<CM_SEGMENT, SegmentMaster>(masterSegment);
            }
        }

        /// <summary>
        /// Get All segment record list
        /// </summary>
        /// <returns></returns>
        public List<SegmentMaster> GetAllSegmentList()
        {

            using (IUnitOfWork uow = new UnitOfWork())
            {
                List<CM_SEGMENT> masterSegment = uow.Repository<CM_SEGMENT>().GetAll().ToList();
                return mapper.Map<List<CM_SEGMENT>, List<SegmentMaster>>(masterSegment);
            }
        }

        /// <summary>
        /// Get segment record list by is active
        /// </summary>
        /// <returns></returns>
        public List<SegmentMaster> GetAllSegmentByStatus(string status)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {

                // A null or empty status compares each row with its own ISACTIVE value, which
                // drops the filter.
                List<CM_SEGMENT> results = uow.Repository<CM_SEGMENT>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_SEGMENT>, List<SegmentMaster>>(results);
            }
        }



        /// <summary>
        ///  for main segment
        /// </summary>
        /// <param name="status">The is active status</param>
        /// <returns>return list of main segments</returns>
        public List<MainSegmentMaster> GetAllSegmentByStatus_DMS(string status,int plantId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Reads CM_MAINSEGMENT, not CM_SEGMENT, using the same rule that an empty status
                // means no filter.
                List<CM_MAINSEGMENT> results = uow.Repository<CM_MAINSEGMENT>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<CM_MAINSEGMENT>, List<MainSegmentMaster>>(results);
            }
        }

    }

}
