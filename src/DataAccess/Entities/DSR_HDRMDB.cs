/*
 * Reads and writes plan header records and their planned cities by opening a fresh unit of work in
 * each method, so no connection or tracked entity is shared between calls. Writes map the business
 * object to the data model, hand it to the generic repository and save. Reads either query model
 * sets with LINQ and map the rows back, or run stored procedures whose result rows come back
 * directly as business objects. Deleting and rescheduling go through stored procedures that report
 * a status or a new number through an output parameter.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using DataTables.Mvc;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Entities
{
    /// <summary>
    /// Each public method is self-contained: it opens and disposes its own unit of work, so callers
    /// need no particular call order.
    /// </summary>
    public class DSR_HDRMDB : IDSR_HDRMDB
    {
        /// <summary>
        /// Static, so one AutoMapper instance from the shared setting serves every instance and
        /// every call of this class.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;

        public void Insert(DSR_HDRMaster dsrhdrmaster)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                var _DSR_Header = mapper.Map<BusinessObject.DSR_HDRMaster, DataAccess.Model.DSR_HDR>(dsrhdrmaster);
                // Insert only stages the row; nothing reaches the database until Save on the next
                // line.
                dsrhdrMDB.Repository<DataAccess.Model.DSR_HDR>().Insert(_DSR_Header);
                dsrhdrMDB.Save();
            }
        }
        public void Update(DSR_HDRMaster dsrhdrmaster)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                var _DSR_Header = mapper.Map<BusinessObject.DSR_HDRMaster, DataAccess.Model.DSR_HDR>(dsrhdrmaster);
                // The mapped object is a new instance, not one loaded by this unit of work, so
                // Update gets a detached model built from the caller's values.
                dsrhdrMDB.Repository<DataAccess.Model.DSR_HDR>().Update(_DSR_Header);
                dsrhdrMDB.Save();
            }
        }
        public List<DSR_HDRMaster> GetBydsr_hdrlist()
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                List<DSR_HDR> _DSRHDR = dsrhdrMDB.Repository<DSR_HDR>().GetAll().ToList();
                // Loads every header and maps the whole list in one call; an empty table gives an
                // empty list.
                return mapper.Map<List<DataAccess.Model.DSR_HDR>, List<BusinessObject.DSR_HDRMaster>>(_DSRHDR);
            }
        }
        public DSR_HDRMaster GetByPlanHdrId(int planid)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                DSR_HDR _DSRHDR = dsrhdrMDB.Repository<DSR_HDR>().GetById(planid);
                return mapper.Map<DataAccess.Model.DSR_HDR, DSR_HDRMaster>(_DSRHDR);
            }
        }

        public List<DSR_HDRMaster> GetBydsr_hdrlistCreatedId(int CREATORID)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                // The procedure's result columns are mapped straight onto the business type, so
                // they must match its property names.
                return dsrhdrMDB.Repository<BusinessObject.DSR_HDRMaster>().GetEntityByExecuteSql("USP_HDR_GETALLDSRHDRBYCREATEDID @CREATORID", new SqlParameter("@CREATORID", CREATORID)).ToList();
            }
        }
        public BusinessObject.DSR_HDRMaster GetDSRHdrByCreatorIdAndPlanDate(int CREATORID, DateTime PLANDATE)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                // FirstOrDefault gives null when the procedure returns no row for this creator and
                // date.
                return dsrhdrMDB.Repository<BusinessObject.DSR_HDRMaster>().GetEntityByExecuteSql("USP_GETDSR_CREATEDBYPLANDATE @CREATORID,@PLANDATE"
                    , new SqlParameter("@CREATORID", CREATORID)
                    , new SqlParameter("@PLANDATE", PLANDATE)).FirstOrDefault();
            }
        }

        public BusinessObject.DSR_HDRMaster GetDSRHdrByEmpIdAndPlanDate(int EMP_ID, DateTime PLANDATE)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                return dsrhdrMDB.Repository<BusinessObject.DSR_HDRMaster>().GetEntityByExecuteSql("USP_GETDSR_EMPIDPLANDATE @EMP_ID,@PLANDATE"
                    , new SqlParameter("@EMP_ID", EMP_ID)
                    , new SqlParameter("@PLANDATE", PLANDATE)).FirstOrDefault();
            }
        }


        public int Deletedsr_hdr(int PLANID, string PLANCODE)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                // Output parameter sized 30 characters; the procedure writes the delete status
                // here.
                var statusParam = new SqlParameter("@DSRSTATUS", System.Data.SqlDbType.VarChar, 30);
                statusParam.Direction = System.Data.ParameterDirection.Output;
                var p_planid = new SqlParameter("@PLANID", System.Data.SqlDbType.VarChar, 100);
                // The int plan id is sent as a VarChar value, so the procedure receives it as
                // text.
                p_planid.Value = PLANID;
                var p_plancode = new SqlParameter("@PLANCODE", System.Data.SqlDbType.VarChar, 100);
                p_plancode.Value = PLANCODE;
                // The OUTPUT keyword and the parameter's Output direction are both needed for the
                // status to come back; the result is looked up by parameter name.
                var output = dsrhdrMDB.ExecuteSqlForStringReturn("USP_DSR_HDRDEL @PLANID, @PLANCODE, @DSRSTATUS OUTPUT"
                    , p_planid, p_plancode, statusParam);

                string status = output["@DSRSTATUS"];
                // Convert.ToInt32 turns a null status into 0 and throws FormatException on text
                // that is not a number.
                return Convert.ToInt32(status);
            }
        }
        public string Rescheduledsr_hdr(int PLANID, DateTime PLANDATE, DateTime PLANINTIME, DateTime PLANTOUTTIME, string CREATEDBY, int DAYTYPEID)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                var dsrNoParam = new SqlParameter("@DSRNO", System.Data.SqlDbType.VarChar, 30);
                dsrNoParam.Direction = System.Data.ParameterDirection.Output;

                // The parameter is named @PLANTID, and the command text uses that same name, so
                // the two must be changed together.
                var p_PLANID = new SqlParameter("@PLANTID", System.Data.SqlDbType.VarChar, 100);
                p_PLANID.Value = PLANID;
                var p_PLANDATE = new SqlParameter("@PLANDATE", System.Data.SqlDbType.VarChar, 100);
                // Dates are sent as invariant text with a four-digit year, two-digit month and
                // day, a literal T, 24-hour time and milliseconds, so the string never depends on
                // the server's or thread's culture.
                p_PLANDATE.Value = PLANDATE.ToString("yyyy-MM-ddTHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                var p_PLANINTIME = new SqlParameter("@PLANINTIME", System.Data.SqlDbType.VarChar, 100);
                p_PLANINTIME.Value = PLANINTIME.ToString("yyyy-MM-ddTHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                var p_PLANTOUTTIME = new SqlParameter("@PLANTOUTTIME", System.Data.SqlDbType.VarChar, 100);
                p_PLANTOUTTIME.Value = PLANTOUTTIME.ToString("yyyy-MM-ddTHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                var p_DAYTYPEID = new SqlParameter("@DAYTYPEID", System.Data.SqlDbType.VarChar, 100);
                p_DAYTYPEID.Value = DAYTYPEID;
                var p_CREATEDBY = new SqlParameter("@CREATEDBY", System.Data.SqlDbType.VarChar, 100);
                p_CREATEDBY.Value = CREATEDBY;

                var output = dsrhdrMDB.ExecuteSqlForStringReturn("USP_DSR_RESCHEDULE @PLANTID,@PLANDATE,@PLANINTIME,@PLANTOUTTIME,@DAYTYPEID,@CREATEDBY, @DSRNO OUTPUT"
                   , p_PLANID, p_PLANDATE, p_PLANINTIME, p_PLANTOUTTIME, p_DAYTYPEID, p_CREATEDBY, dsrNoParam);

                // Returns the DSR number written by the procedure into the 30-character output
                // parameter.
                return output["@DSRNO"];
            }
        }

        public List<DSR_HDRMaster> GetDSR_listByUserArea(int UserId)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                // Rows come from the approval procedure keyed by user id; an empty result gives an
                // empty list.
                return dsrhdrMDB.Repository<BusinessObject.DSR_HDRMaster>().GetEntityByExecuteSql("USP_GETDSRFORAPPROVAL @USERID", new SqlParameter("@USERID", UserId)).ToList();
            }
        }


        public List<DSR_HDRMaster> Getdsr_hdrlist(string CREATEDBY, DateTime? fromDate, DateTime? toDate, string dsrType)
        {
            // Casting to object before ?? lets a null argument become DBNull.Value, which ADO.NET
            // sends as SQL NULL.
            var createdByParam = new SqlParameter("@CREATORID", (object)CREATEDBY ?? DBNull.Value);
            var fromDateParam = new SqlParameter("@FROMDATE", System.Data.SqlDbType.DateTime);
            // A null DateTime? boxes to null, so ?? swaps in DBNull.Value and the procedure sees
            // NULL for an open-ended range.
            fromDateParam.Value = (object)fromDate ?? DBNull.Value;

            var toDateParam = new SqlParameter("@TODATE", System.Data.SqlDbType.DateTime);
            toDateParam.Value = (object)toDate ?? DBNull.Value;
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                try
                {
                    // Passes four parameters, creator, from date, to date and type, to the same
                    // procedure name that GetBydsr_hdrlistCreatedId calls with one.
                    return dsrhdrMDB.Repository<BusinessObject.DSR_HDRMaster>().GetEntityByExecuteSql("USP_HDR_GETALLDSRHDRBYCREATEDID @CREATORID,@FROMDATE,@TODATE,@DSRTYPE"
                        , createdByParam, fromDateParam, toDateParam, new SqlParameter("@DSRTYPE", (object)dsrType ?? DBNull.Value)).ToList();
                }
                catch (Exception)
                {
                    throw;
                }


            }
        }

        public DSR_HDRMaster GetExistingDsrForDate(DateTime date, int userId)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                // PLANDATE is compared for exact equality, so a date carrying a time of day only
                // matches a row stored with that same time.
                var dsrHdr = dsrhdrMDB.Repository<DSR_HDR>().GetAll().Where(m => m.CREATERID == userId && m.PLANDATE == date).FirstOrDefault();

                // The row found by FirstOrDefault, or its absence, is passed on to the mapper
                // unchanged.
                return mapper.Map<DSR_HDRMaster>(dsrHdr);
            }
        }

        //<summary>
        //this method will return the city ids planned for a particular dsr
        //</summary>
        public List<int> getAttachedCityIds(int dsrHdrId)
        {
            using (IUnitOfWork dsrhdrMDB = new UnitOfWork())
            {
                // Returns only the city ids of planned-city rows for this header; no rows gives an
                // empty list.
                return dsrhdrMDB.Repository<DSR_PLANEDCITIES>().GetAll().Where(s => s.PLANID == dsrHdrId).Select(s => s.CITYID).ToList();
            }
        }

        public List<DSRPlannedCity> getMappedCityByPlannedId(int dsrHdrId)
        {
            List<DSRPlannedCity> dsrPlannedCityList = new List<DSRPlannedCity>();
            using (IUnitOfWork citymdb = new UnitOfWork())
            {
                // Inner join on city id: planned rows whose city id has no CM_CITY match are left
                // out of the result.
                var mappedCities = citymdb.Repository<DSR_PLANEDCITIES>().GetAll().
                    Join(citymdb.Repository<CM_CITY>().GetAll(), s => s.CITYID, c => c.CITY_ID, (s, c) => new { s, c })
                    .Where(h => h.s.PLANID == dsrHdrId).ToList()
                    .Select(s => new { s = s.s, CITYNAME = s.c.CITYNAME });
                foreach (var mappedCity in mappedCities)
                {
                    DSRPlannedCity dsrPlannedCity = mapper.Map<DSRPlannedCity>(mappedCity.s);
                    // The mapped object gets its city name from the joined CM_CITY row after
                    // mapping the planned-city row.
                    dsrPlannedCity.CityName = mappedCity.CITYNAME;
                    dsrPlannedCityList.Add(dsrPlannedCity);

                }
                return dsrPlannedCityList;
            }
        }

        public DSRPlannedCity getMappedCityByplanedcitiesId(int planedCityId)
        {
            using (IUnitOfWork citymdb = new UnitOfWork())
            {
                // Looks up a single planned-city row by its key; unlike getMappedCityByPlannedId,
                // no city name is filled in.
                var mappedCity = citymdb.Repository<DSR_PLANEDCITIES>().GetById(planedCityId);

                DSRPlannedCity dsrPlannedCity = mapper.Map<DSRPlannedCity>(mappedCity);

                return dsrPlannedCity;
            }
        }
    }
}
