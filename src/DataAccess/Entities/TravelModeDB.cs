/*
 * Stores and reads travel modes and the approval mappings attached to designations, converting
 * between database entities and business objects with one shared mapper. Each method opens its own
 * UnitOfWork, works through its generic repositories, and disposes it when the using block ends,
 * so no state carries over between calls apart from the mapper. Writes are queued on a repository
 * and committed by a single Save call in the same unit of work. Approval mappings are kept as a
 * header with detail rows, and removing one only marks the header inactive.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Entities
{
    public class TravelModeDB : ITravelModeDB
    {
        /// <summary>
        /// Built once per process from MapperSetting and used by every method here for entity and
        /// business-object conversion in both directions.
        /// </summary>
        private static readonly IMapper mapper = MapperSetting.Current.Setting;

        public void Insert(TravelModeMaster travelModeMaster)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                var travelMode = mapper.Map<CM_TRAVELMODE>(travelModeMaster);
                unitOfWork.Repository<CM_TRAVELMODE>().Insert(travelMode);
                unitOfWork.Save();
            }
        }
        public void Update(TravelModeMaster travelModeMaster)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                var travelMode = mapper.Map<CM_TRAVELMODE>(travelModeMaster);
                unitOfWork.Repository<CM_TRAVELMODE>().Update(travelMode);
                unitOfWork.Save();
            }
        }
        public TravelModeMaster GetByTravelModeId(int travelModeId)
        {
            using (var unitOfWork = new UnitOfWork())
            {

                // The entity is fetched in the same unit of work that is disposed right after
                // mapping, so the caller only ever receives the mapped copy.
                var travelMode = unitOfWork.Repository<CM_TRAVELMODE>().GetById(travelModeId);
                return mapper.Map<TravelModeMaster>(travelMode);
            }
        }
        public List<TravelModeMaster> GetAllTravelMode()
        {
            using (var unitOfWork = new UnitOfWork())
            {

                var travelModeList = unitOfWork.Repository<CM_TRAVELMODE>().GetAll().ToList();
                return mapper.Map<List<CM_TRAVELMODE>, List<TravelModeMaster>>(travelModeList);
            }
        }
        public bool IsTravelModeNameAllow(string travelModeName, int travelModeId)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // A name is allowed when no row with a different id already holds it, so an edit
                // can keep its own name. For example, with row 1 named "Bus", checking ("Bus", 1)
                // returns true and ("Bus", 2) returns false. A new entry passes an id that matches
                // no row.
                var travelMode = unitOfWork.Repository<CM_TRAVELMODE>().GetAll().Where(m => m.TRAVELMODENAME == travelModeName && m.TRAVELMODEID != travelModeId).FirstOrDefault();
                bool isTravelModeAllow = true;
                if (travelMode != null)
                {
                    isTravelModeAllow = false;
                }
                return isTravelModeAllow;
            }
        }

        public List<TravelModeMaster> GetAllTravelModeByStatus(string status)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // With a null or empty status, the condition compares ISACTIVE with itself, so
                // status does not filter. Otherwise only rows whose ISACTIVE equals status are
                // kept.
                var travelModeList = unitOfWork.Repository<CM_TRAVELMODE>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                // Names are upper-cased on the loaded entities before mapping, so "Bus" is
                // returned as "BUS" by this method only.
                travelModeList.ForEach(x => x.TRAVELMODENAME = x.TRAVELMODENAME.ToUpper());
                return mapper.Map<List<CM_TRAVELMODE>, List<TravelModeMaster>>(travelModeList);
            }
        }

        public void AddTravelApprovalDegignationMapping(TravelApprovalHdrMaster travelApprovalHdrMaster, List<TravelApprovalDtlMaster> travelApprovalDtlMasterList)
        {
            using (var unitOfwork = new UnitOfWork())
            {
                var travelApprovalHdr = mapper.Map<TRAVEL_APPROVAL_HDR>(travelApprovalHdrMaster);
                var travelApprovalDtlList = mapper.Map<List<TRAVEL_APPROVAL_DTL>>(travelApprovalDtlMasterList);

                // A positive header id means the header already exists. It is updated, its old
                // detail rows are deleted by id, and the given list is inserted in their place
                // before the single Save. Any other id inserts a new header.
                if (travelApprovalHdrMaster.TVLAPPROVALID > 0)
                {
                    unitOfwork.Repository<TRAVEL_APPROVAL_HDR>().Update(travelApprovalHdr);
                    unitOfwork.ExecuteSql("DELETE FROM TRAVEL_APPROVAL_DTL WHERE TVLAPPROVALID= @TVLAPPROVALID", new SqlParameter("@TVLAPPROVALID", travelApprovalHdrMaster.TVLAPPROVALID));
                    unitOfwork.Repository<TRAVEL_APPROVAL_DTL>().InsertRange(travelApprovalDtlList);
                    unitOfwork.Save();
                }
                else
                {
                    // The details ride on the header's navigation collection, so one Insert and
                    // Save stores both.
                    travelApprovalHdr.TRAVEL_APPROVAL_DTL = travelApprovalDtlList;
                    unitOfwork.Repository<TRAVEL_APPROVAL_HDR>().Insert(travelApprovalHdr);
                    unitOfwork.Save();
                }
            }
        }

        public List<TravelApprovalHdrMaster> GetAllTravelApprovalDegignationMapping()
        {
            using (var unitOfwork = new UnitOfWork())
            {
                // The stored procedure's rows are materialised straight into the business type
                // without the mapper.
                return unitOfwork.Repository<TravelApprovalHdrMaster>().GetEntityByExecuteSql("USP_APPROVELDESIGNATIONMAPPINGLIST").ToList();
            }
        }

        public TravelApprovalHdrMaster GetTravelApprovalDegignationMappingById(int id)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                var hdrDataInfo = unitOfWork.Repository<TRAVEL_APPROVAL_HDR>().GetById(id);
                var hdrData = mapper.Map<TravelApprovalHdrMaster>(hdrDataInfo);
                // The details are read separately by TVLAPPROVALID and attached to the mapped
                // header, so callers get the header and its details together.
                var travelApprovalDtlList = unitOfWork.Repository<TRAVEL_APPROVAL_DTL>().GetAll().Where(m => m.TVLAPPROVALID == id).ToList();
                var travelApprovalDtl = mapper.Map<List<TravelApprovalDtlMaster>>(travelApprovalDtlList);
                hdrData.travelApprovalDtlMasterLsit = travelApprovalDtl;
                return hdrData;
            }
        }

        public void DeleteTravelApprovalDesignationMapping(int id)
        {
            using (var unitOfwork = new UnitOfWork())
            {
                var hdrData = unitOfwork.Repository<TRAVEL_APPROVAL_HDR>().GetById(id);
                // The row is kept and flagged inactive with "N" instead of being removed.
                hdrData.ISACTIVE = "N";
                unitOfwork.Repository<TRAVEL_APPROVAL_HDR>().Update(hdrData);
                unitOfwork.Save();
            }
        }

        public bool IsMappingExist(int id)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                bool exist = false;
                // The match is on DESIGNATIONID, not the header id, and inactive headers still
                // count.
                var approvalMappingInfo = unitOfWork.Repository<TRAVEL_APPROVAL_HDR>().GetAll().Where(m => m.DESIGNATIONID == id).FirstOrDefault();
                if (approvalMappingInfo != null)
                {
                    exist = true;
                }
                return exist;
            }
        }


    }
}
