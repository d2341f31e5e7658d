/*
 * Declares list, add, update and lookup operations for SegmentMaster records.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ISegmentDB
    {
        List<SegmentMaster> GetAllSegmentList();

        void AddSegment(SegmentMaster segment);

        void UpdateSegment(SegmentMaster segmentmaster);

        SegmentMaster GetBySegmentId(int SegmentId);

        List<SegmentMaster> GetAllSegmentByStatus(string status);

        /// <summary>
        /// Unlike GetAllSegmentByStatus, this also takes a plant id and returns MainSegmentMaster
        /// objects.
        /// </summary>
        List<MainSegmentMaster> GetAllSegmentByStatus_DMS(string status, int plantId);
    }
}
