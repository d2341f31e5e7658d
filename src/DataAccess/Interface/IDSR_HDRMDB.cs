using BusinessObject;
using System;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IDSR_HDRMDB
    {
        void Insert(DSR_HDRMaster dsrhdrmaster);
        void Update(DSR_HDRMaster dsrhdrmaster);
        List<DSR_HDRMaster> GetBydsr_hdrlist();
        DSR_HDRMaster GetByPlanHdrId(int planid);
        /// <summary>
        /// get DSR list by Created User Id
        /// </summary>
        /// <param name="CREATORID"></param>
        /// <returns></returns>
        List<DSR_HDRMaster> GetBydsr_hdrlistCreatedId(int CREATORID);
        /// <summary>
        /// Get DSRHdr Based on Created by and planDate
        /// </summary>
        /// <param name="CREATORID"></param>
        /// <param name="_currentdate"></param>
        /// <returns></returns>
        DSR_HDRMaster GetDSRHdrByCreatorIdAndPlanDate(int CREATORID, DateTime _currentdate);
        /// <summary>
        /// Get DSRHdr Based on EmpId and planDate
        /// </summary>
        /// <param name="_EMP_ID"></param>
        /// <param name="_currentdate"></param>
        /// <returns></returns>
        DSR_HDRMaster GetDSRHdrByEmpIdAndPlanDate(int _EMP_ID, DateTime _currentdate);
        /// <summary>
        /// Plan date, in time and out time are separate DateTime values. CREATEDBY is a string and
        /// the day type is an id.
        /// </summary>
        string Rescheduledsr_hdr(int PLANID, DateTime PLANDATE, DateTime PLANINTIME, DateTime PLANTOUTTIME, string CREATEDBY, int DAYTYPEID);
        /// <summary>
        /// Needs both PLANID and PLANCODE, and returns an int rather than a message.
        /// </summary>
        int Deletedsr_hdr(int PLANID, string PLANCODE);
        //  FOR Api - Based on UserAreaId
        List<DSR_HDRMaster> GetDSR_listByUserArea(int UserId);
        /// <summary>
        /// CREATEDBY is a string here, whereas GetBydsr_hdrlistCreatedId takes an int. Both dates
        /// are nullable.
        /// </summary>
        List<DSR_HDRMaster> Getdsr_hdrlist(string CREATEDBY,DateTime? fromDate, DateTime? toDate, string dsrType);
        /// <summary>
        /// Returns a single header for the given date and user.
        /// </summary>
        DSR_HDRMaster GetExistingDsrForDate(DateTime date, int userId);
        /// <summary>
        /// Returns bare city ids, while getMappedCityByPlannedId returns full mapped-city records
        /// for the same header.
        /// </summary>
        List<int> getAttachedCityIds(int dsrHdrId);
        List<DSRPlannedCity> getMappedCityByPlannedId(int dsrHdrId);
        DSRPlannedCity getMappedCityByplanedcitiesId(int planedCityId);
    }
}
