/*
 * Saves and reads travel norms, which consist of a header per designation, detail rows of amounts
 * per travel component, and a set of allowed travel modes. Saving converts all three parts into
 * DataTables shaped like SQL Server table types and sends them in one stored-procedure call that
 * reports the norm number through an output parameter. Detail rows without a city class hold the
 * amounts for components that do not depend on city class. Detail rows with a city class hold the
 * per-class amounts. The read methods split these two kinds apart. Each method opens and disposes
 * its own UnitOfWork and uses one shared mapper.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Entities
{
    public class TravelNormsDB : ITravelNormsDB
    {
        private static readonly IMapper mapper = MapperSetting.Current.Setting;
        /// <summary>
        /// Returns the norm number that USP_TRAVELNORMS_INSERTUPDATE writes to its output
        /// parameter. The three lists are passed as table-valued parameters.
        /// </summary>
        public string AddTravelNorm(TravelNormsHDRMaster TravelNormHDRMaster, List<TravelNormsDTLMaster> TravelNormDTLMaster, List<TravelNorms_ModeMapMaster> TravelNormModeMapMaster)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                DataTable HdrTable = new DataTable();
                DataTable DtlTable = new DataTable();
                DataTable ModeMapTable = new DataTable();

                // The header columns and row are added only when a header is supplied. A null
                // header leaves HdrTable with no columns and no rows.
                if (TravelNormHDRMaster != null)
                {

                    // Table-valued parameter columns are matched by position, so the order of
                    // these columns must follow [dbo].[TRAVELNORMSHDR].
                    HdrTable.Columns.Add("TRAVELNORMSID", typeof(int));
                    HdrTable.Columns.Add("TRAVELNORMSCODE", typeof(string));
                    HdrTable.Columns.Add("DESIGNATIONID", typeof(int));
                    HdrTable.Columns.Add("ISACTIVE", typeof(string));
                    HdrTable.Columns.Add("CREATEDBY", typeof(string));
                    HdrTable.Columns.Add("CREATEDDATE", typeof(DateTime));
                    HdrTable.Columns.Add("MODIFIEDBY", typeof(string));
                    HdrTable.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                    DataRow dr1 = HdrTable.NewRow();
                    dr1[0] = TravelNormHDRMaster.TRAVELNORMSID;
                    dr1[1] = TravelNormHDRMaster.TRAVELNORMSCODE;
                    dr1[2] = TravelNormHDRMaster.DESIGNATIONID;
                    dr1[3] = TravelNormHDRMaster.ISACTIVE;
                    dr1[4] = TravelNormHDRMaster.CREATEDBY;
                    dr1[5] = TravelNormHDRMaster.CREATEDDATE;
                    dr1[6] = TravelNormHDRMaster.MODIFIEDBY;
                    // MODIFIEDDATE is stamped with the current local time, while CREATEDDATE is
                    // taken from the input as given.
                    dr1[7] = DateTime.Now;
                    HdrTable.Rows.Add(dr1);

                }



                // Columns follow [dbo].[TRAVELNORMSDTL] by position. An empty detail list still
                // sends a table with these columns and no rows.
                DtlTable.Columns.Add("TRAVELNORMSDTLID", typeof(int));
                DtlTable.Columns.Add("TRAVELNORMSID", typeof(int));
                DtlTable.Columns.Add("CITYCLASSID", typeof(int));
                DtlTable.Columns.Add("TRAVELCOMPID", typeof(int));
                DtlTable.Columns.Add("TRAVELAMOUNT", typeof(decimal));
                DtlTable.Columns.Add("CREATEDBY", typeof(string));
                DtlTable.Columns.Add("CREATEDDATE", typeof(DateTime));
                DtlTable.Columns.Add("MODIFIEDBY", typeof(string));
                DtlTable.Columns.Add("MODIFIEDDATE", typeof(DateTime));

                foreach (TravelNormsDTLMaster DtlData in TravelNormDTLMaster)
                {
                    DataRow dr2 = DtlTable.NewRow();
                    dr2[0] = DtlData.TRAVELNORMSDTLID;
                    dr2[1] = DtlData.TRAVELNORMSID;
                    // A missing city class is written as DBNull so the row stores NULL. Such rows
                    // are the non-city-class amounts read back by GetAllTravelComponetByStatus.
                    if (DtlData.CITYCLASSID.HasValue)
                    {
                        dr2[2] = DtlData.CITYCLASSID;
                    }
                    else
                    {
                        dr2[2] = DBNull.Value;
                    }
                    dr2[3] = DtlData.TRAVELCOMPID;
                    dr2[4] = DtlData.TRAVELAMOUNT;
                    dr2[5] = DtlData.CREATEDBY;
                    dr2[6] = DtlData.CREATEDDATE;
                    dr2[7] = DtlData.MODIFIEDBY;
                    dr2[8] = DateTime.Now;
                    DtlTable.Rows.Add(dr2);
                }



                // Columns follow [dbo].[TRAVELNORMSMODEMAP] by position, with one row per mapped
                // travel mode.
                ModeMapTable.Columns.Add("TRAVELNORMS_MODEMAPID", typeof(int));
                ModeMapTable.Columns.Add("TRAVELNORMSID", typeof(int));
                ModeMapTable.Columns.Add("TRAVELMODEID", typeof(int));
                ModeMapTable.Columns.Add("CREATEDBY", typeof(string));
                ModeMapTable.Columns.Add("CREATEDDATE", typeof(DateTime));
                ModeMapTable.Columns.Add("MODIFIEDBY", typeof(string));
                ModeMapTable.Columns.Add("MODIFIEDDATE", typeof(DateTime));

                foreach (TravelNorms_ModeMapMaster ModeMapData in TravelNormModeMapMaster)
                {
                    DataRow dr3 = ModeMapTable.NewRow();
                    dr3[0] = ModeMapData.TRAVELNORMS_MODEMAPID;
                    dr3[1] = ModeMapData.TRAVELNORMSID;
                    dr3[2] = ModeMapData.TRAVELMODEID;
                    dr3[3] = ModeMapData.CREATEDBY;
                    dr3[4] = ModeMapData.CREATEDDATE;
                    dr3[5] = ModeMapData.MODIFIEDBY;
                    dr3[6] = DateTime.Now;
                    ModeMapTable.Rows.Add(dr3);
                }

                // The output parameter is varchar(20), so the returned norm number is at most 20
                // characters.
                var outputIdParam = new SqlParameter("@TRAVELNORMNO", SqlDbType.VarChar, 20) { Direction = ParameterDirection.Output };

                var HDRdata = new SqlParameter("@TRAVELNORMSHDR", SqlDbType.Structured);
                HDRdata.TypeName = "[dbo].[TRAVELNORMSHDR]";
                HDRdata.Value = HdrTable;

                var DTLdata = new SqlParameter("@TRAVELNORMSDTL", SqlDbType.Structured);
                DTLdata.TypeName = "[dbo].[TRAVELNORMSDTL]";
                DTLdata.Value = DtlTable;

                var ModeMapdata = new SqlParameter("@TRAVELNORMSMODEMAP", SqlDbType.Structured);
                ModeMapdata.TypeName = "[dbo].[TRAVELNORMSMODEMAP]";
                ModeMapdata.Value = ModeMapTable;

                // The parameters are listed in the order the procedure declares them. The OUTPUT
                // keyword is what lets @TRAVELNORMNO carry a value back.
                var action = unitOfWork.ExecuteSqlForStringReturn("USP_TRAVELNORMS_INSERTUPDATE @TRAVELNORMSHDR, @TRAVELNORMSDTL, @TRAVELNORMSMODEMAP, @TRAVELNORMNO OUTPUT", HDRdata, DTLdata, ModeMapdata, outputIdParam);

                // The returned collection is looked up by the output parameter's name.
                return action["@TRAVELNORMNO"];
            }
        }
        public List<TravelComponentMaster> GetAllTravelComponetByStatus(string status, string IsCityClassComp, int TravelNormId)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // This is a left join, so every component passing the filters is listed. Only a
                // component that has a detail row for this norm with no city class picks up an
                // amount. A null or empty status or IsCityClassComp turns that filter off, because
                // the column is then compared with itself.
                var TravelComps = (from travelcomp in unitOfWork.Repository<MST_TRAVELCOMPONENT>().GetAll()
                                   join traveldtl in unitOfWork.Repository<TRAVELNORMS_DTL>().GetAll().Where(m => m.TRAVELNORMSID == TravelNormId && m.CITYCLASSID == null)
                                   on travelcomp.TRAVELCOMPID equals traveldtl.TRAVELCOMPID into traveldtls
                                   from traveldtl in traveldtls.DefaultIfEmpty()
                                   where travelcomp.ISACTIVE == (string.IsNullOrEmpty(status) ? travelcomp.ISACTIVE : status)
                                   && travelcomp.ISCITYCLASSCOMP == (string.IsNullOrEmpty(IsCityClassComp) ? travelcomp.ISCITYCLASSCOMP : IsCityClassComp)
                                   select new { TravelCompList = travelcomp, TravelAmount = traveldtl.TRAVELAMOUNT }).ToList();
                var TravelCompmasterList = new List<TravelComponentMaster>();

                foreach (var TravelComp in TravelComps)
                {
                    // Only the component entity goes through the mapper, so the amount from the
                    // join is copied onto the result afterwards.
                    var TravelCompData = mapper.Map<MST_TRAVELCOMPONENT, TravelComponentMaster>(TravelComp.TravelCompList);
                    TravelCompData.TravelAmount = TravelComp.TravelAmount;
                    TravelCompmasterList.Add(TravelCompData);
                }
                return TravelCompmasterList;
            }
        }

        public TravelNormsHDRMaster GetByTravelNormId(int TravelNormId)
        {


            using (var unitOfWork = new UnitOfWork())
            {

                var TravelNorm = unitOfWork.Repository<TRAVELNORMS_HDR>().GetById(TravelNormId);

                return mapper.Map<TRAVELNORMS_HDR, TravelNormsHDRMaster>(TravelNorm);
            }
        }

        public void DeleteTravelNorms(int Id)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // Deleting the header and its related rows is left entirely to
                // USP_DELETE_TRAVELNORM, which is given the norm id.
                unitOfWork.ExecuteSql("USP_DELETE_TRAVELNORM @TRAVELNORMSID", new SqlParameter("@TRAVELNORMSID", Id));
            }
        }
        public List<TravelNormsHDRMaster> GetAllTravelNorms()
        {
            using (var unitOfWork = new UnitOfWork())
            {

                // The inner join drops any header whose DESIGNATIONID matches no designation.
                var TravelNorms = (from s in unitOfWork.Repository<TRAVELNORMS_HDR>().GetAll()
                                   join d in unitOfWork.Repository<CM_DESIGNATION>().GetAll() on s.DESIGNATIONID equals d.DESIGNATION_ID
                                   select new { TravelNormList = s, DesignationName = d.DESIGNATIONNAME }).ToList();
                var travelNormsList = new List<TravelNormsHDRMaster>();

                foreach (var travelMaster in TravelNorms)
                {
                    var TravelNormResult = mapper.Map<TRAVELNORMS_HDR, TravelNormsHDRMaster>(travelMaster.TravelNormList);
                    // Headers whose designation name is null are left out of the result, not
                    // returned without a name.
                    if (travelMaster.DesignationName != null)
                    {
                        TravelNormResult.DesignationName = travelMaster.DesignationName;
                        travelNormsList.Add(TravelNormResult);
                    }
                }
                return travelNormsList;

            }
        }

        public List<TravelNormsDTLMaster> GetAllTravelNormsDTLByTravelNormId(int TravelNormId)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // Only city-class rows are returned here. This is the complement of the
                // NULL-city-class rows joined in GetAllTravelComponetByStatus.
                var TravelNormDTLList = unitOfWork.Repository<TRAVELNORMS_DTL>().GetAll().Where(m => m.TRAVELNORMSID == TravelNormId && m.CITYCLASSID != null).ToList();
                return mapper.Map<List<TRAVELNORMS_DTL>, List<TravelNormsDTLMaster>>(TravelNormDTLList);
            }
        }
        public List<TravelNorms_ModeMapMaster> GetAllTravelNormsModeMapByTravelNormId(int TravelNorId)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                var TravelNormModeMapList = unitOfWork.Repository<TRAVELNORMS_MODEMAP>().GetAll().Where(m => m.TRAVELNORMSID == TravelNorId).ToList();
                return mapper.Map<List<TRAVELNORMS_MODEMAP>, List<TravelNorms_ModeMapMaster>>(TravelNormModeMapList);
            }
        }

        public List<TravelComponentMaster> GetAllNotCityClassTravelCompByTravelNormId(int TravelNormId, string IsCityClass)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                List<TravelComponentMaster> TravelCompmasterList = new List<TravelComponentMaster>();
                // The inner join keeps only components that have detail rows for this norm.
                // Because CITYCLASSID is not filtered, a component appears once per matching
                // detail row. For example, one city-class component priced for three city classes
                // yields three entries. IsCityClass is compared exactly, with no empty-value
                // shortcut.
                var travelComps = (from travelcomp in unitOfWork.Repository<MST_TRAVELCOMPONENT>().GetAll()
                                   join traveldtl in unitOfWork.Repository<TRAVELNORMS_DTL>().GetAll() on travelcomp.TRAVELCOMPID equals traveldtl.TRAVELCOMPID
                                   where traveldtl.TRAVELNORMSID == TravelNormId && travelcomp.ISCITYCLASSCOMP == IsCityClass
                                   select new { TravelCompList = travelcomp, TravelAmount = traveldtl.TRAVELAMOUNT }).ToList();

                foreach (var TravelComp in travelComps)
                {
                    var TravelCompData = mapper.Map<MST_TRAVELCOMPONENT, TravelComponentMaster>(TravelComp.TravelCompList);
                    // Entries whose joined amount is null are skipped, so the result can be
                    // shorter than the join.
                    if (TravelComp.TravelAmount != null)
                    {
                        TravelCompData.TravelAmount = TravelComp.TravelAmount;
                        TravelCompmasterList.Add(TravelCompData);
                    }
                }

                return TravelCompmasterList;
            }
        }
    }
}
