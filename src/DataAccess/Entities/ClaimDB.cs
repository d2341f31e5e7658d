/*
 * Reads and writes dealer claims, claim reasons and their subcategory mappings, and looks up parts
 * for claims. Every method opens its own unit of work in a using block, reads rows through
 * repository GetAll and Where or runs a stored procedure, and maps entities to business objects
 * before the unit of work is disposed. The only state shared between calls is the static
 * AutoMapper instance. Claim headers and details are written together by one stored procedure that
 * takes two table-valued parameters. SAP results are recorded on the header through SAP_STATUS,
 * which decides whether a claim still counts as pending.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DataAccess.Model;
using System.Linq;

namespace DataAccess.Entities
{
    public class ClaimDB : IClaimDB
    {
        #region "mapper fetch from mapper setting"
        /// <summary>
        /// Read once when the class is first used, so every instance and call reuses the same
        /// mapping configuration.
        /// </summary>
        static IMapper mapper = MapperSetting.Current.Setting;
        #endregion

        #region GetAllClaimReason
        public List<ClaimReasonMaster> GetAllClaimReason(string status)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                List<CM_CLAIMREASON> claimreasonList;
                // "ALL" or an empty string returns every reason. Any other value, null included,
                // is compared for equality with ISACTIVE. For example, "ALL" skips the filter,
                // while any other string keeps only rows whose ISACTIVE equals it exactly.
                if (status != "ALL" && status != "")
                {
                    claimreasonList = _UOW.Repository<CM_CLAIMREASON>().GetAll().Where(m => m.ISACTIVE == status).ToList();
                }
                else
                {
                    claimreasonList = _UOW.Repository<CM_CLAIMREASON>().GetAll().ToList();
                }
                // The list is materialized and mapped inside the using block so no query is still
                // open against a disposed unit of work.
                List<ClaimReasonMaster> List = mapper.Map<List<ClaimReasonMaster>>(claimreasonList);
                return List;
            }
        }
        #endregion
        #region GetClaimReasonBYId
        public ClaimReasonMaster GetClaimReasonBYId(int claimReasonId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                CM_CLAIMREASON claimReason = _UOW.Repository<CM_CLAIMREASON>().GetById(claimReasonId);
                ClaimReasonMaster claimReasonMaster = mapper.Map<ClaimReasonMaster>(claimReason);
                return claimReasonMaster;
            }
        }
        #endregion

        #region GetClaimSubCatDtlByClaimReasonId
        public List<ClaimReasonSubcategoryMaster> GetClaimSubCatDtlByClaimReasonId(int claimReasonId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // Returns only the mapping rows for the given reason; an id with no mappings gives
                // an empty list.
                List<CLAIMREASON_SUBCATEGORY_MAPPPING> subCategoryList = _UOW.Repository<CLAIMREASON_SUBCATEGORY_MAPPPING>().GetAll().Where(m => m.CLAIMREASONID == claimReasonId).ToList();
                List<ClaimReasonSubcategoryMaster> List = mapper.Map<List<ClaimReasonSubcategoryMaster>>(subCategoryList);
                return List;
            }
        }
        #endregion

        #region GetAllClaimByUserID
        public List<ClaimHdrMaster> GetAllClaimByUserID(int userId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // The null-conditional leaves dealerId null when no user has this id, and the
                // filter below then compares DEALERID against null.
                int? dealerId = _UOW.Repository<ADM_USER>().GetById(userId)?.DEALER_ID;
                // This query is not materialized here; the mapper enumerates it on the next line,
                // while the unit of work is still open.
                var claimHdrlList = _UOW.Repository<CLAIM_HDR>().GetAll().Where(m => m.DEALERID == dealerId);
                List<ClaimHdrMaster> List = mapper.Map<List<ClaimHdrMaster>>(claimHdrlList);
                return List;
            }
        }
        #endregion

        #region GetPendinClaimFromSAP
        public List<ClaimHdrMaster> GetPendinClaimFromSAP(int status)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // A claim is pending when SAP_STATUS is null or 0. UpdateCalimByClaimNumber sets
                // it to 1 only on a "TRUE" reply, so claims that failed are picked up again. The
                // status argument further limits the rows to one CLAIMSTATUSID.
                var claimHdrlList = _UOW.Repository<CLAIM_HDR>().GetAll().Where(m => m.SAP_STATUS == null || m.SAP_STATUS == 0).Where(m => m.CLAIMSTATUSID == status).ToList();
                List<ClaimHdrMaster> List = mapper.Map<List<ClaimHdrMaster>>(claimHdrlList);
                return List;
            }
        }
        #endregion

        #region insertClaim
        /// <summary>
        /// insertClaim
        /// </summary>
        /// <param name="claimHdrMaster"></param>
        /// <param name="claimDtlMasterList"></param>
        /// <returns></returns>
        public string insertClaim(ClaimHdrMaster claimHdrMaster, List<ClaimDtlMaster> claimDtlMasterList, string appRemarks)
        {

            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // Both tables are always passed to the procedure. If claimHdrMaster is null, the
                // header table has no columns or rows. If the detail list is null, the detail
                // table has neither.
                DataTable parentclaimtable = new DataTable();
                DataTable childclaimtable = new DataTable();

                if (claimHdrMaster != null)
                {
                    // Table-valued parameters are matched by column position. The order and types
                    // here must follow [dbo].[CLAIMHDR], and the row below fills cells by index in
                    // this same order.
                    parentclaimtable.Columns.Add("CLAIMID", typeof(int));
                    parentclaimtable.Columns.Add("CLAIMNO", typeof(string));
                    parentclaimtable.Columns.Add("DEALERID", typeof(int));
                    parentclaimtable.Columns.Add("TRANSPORTERNAME", typeof(string));
                    parentclaimtable.Columns.Add("GR_RRNO", typeof(string));
                    parentclaimtable.Columns.Add("GRRRDATE", typeof(DateTime));
                    parentclaimtable.Columns.Add("DOCNO", typeof(string));
                    parentclaimtable.Columns.Add("DOCDATE", typeof(DateTime));
                    parentclaimtable.Columns.Add("F_TOPAIDAMT", typeof(decimal));
                    parentclaimtable.Columns.Add("F_TOAMT", typeof(decimal));
                    parentclaimtable.Columns.Add("NOCASES", typeof(int));
                    parentclaimtable.Columns.Add("WEIGHTKG", typeof(decimal));
                    parentclaimtable.Columns.Add("BP_REMARKS", typeof(string));
                    parentclaimtable.Columns.Add("INVOICENO", typeof(string));
                    parentclaimtable.Columns.Add("INVOICEDATE", typeof(DateTime));
                    parentclaimtable.Columns.Add("INVOICEAMT", typeof(decimal));
                    parentclaimtable.Columns.Add("PROSPECTTYPEID", typeof(string));
                    parentclaimtable.Columns.Add("PROSPECTID", typeof(string));
                    parentclaimtable.Columns.Add("PROSPECTNAME", typeof(string));
                    parentclaimtable.Columns.Add("PROSPECTADDRESS", typeof(string));
                    parentclaimtable.Columns.Add("CLAIMSTATUSID", typeof(int));
                    parentclaimtable.Columns.Add("GATEENTRYNO", typeof(string));
                    parentclaimtable.Columns.Add("GATEENTRYDATE", typeof(DateTime));
                    parentclaimtable.Columns.Add("OURSRNO", typeof(string));
                    parentclaimtable.Columns.Add("OURSRDATE", typeof(DateTime));
                    parentclaimtable.Columns.Add("OURREMARK", typeof(string));
                    parentclaimtable.Columns.Add("TOTALDLRCLAIMQTY", typeof(string));
                    parentclaimtable.Columns.Add("TOTALHORCVQTY", typeof(string));
                    parentclaimtable.Columns.Add("RM_REMARKS", typeof(string));
                    parentclaimtable.Columns.Add("TOTALVALUERECIVED", typeof(string));
                    parentclaimtable.Columns.Add("TOTALVALUECLAIM", typeof(string));
                    parentclaimtable.Columns.Add("CREATEDBY", typeof(string));
                    parentclaimtable.Columns.Add("CREATORID", typeof(int));


                    // Indexes 0 to 32 follow the Add calls above. Inserting a column in the middle
                    // shifts every later index, and each assignment after it would need
                    // renumbering.
                    DataRow temptableRow = parentclaimtable.NewRow();
                    temptableRow[0] = claimHdrMaster.CLAIMID;
                    temptableRow[1] = claimHdrMaster.CLAIMNO;
                    temptableRow[2] = claimHdrMaster.DEALERID;
                    temptableRow[3] = claimHdrMaster.TRANSPORTERNAME;
                    temptableRow[4] = claimHdrMaster.GR_RRNO;
                    temptableRow[5] = claimHdrMaster.GRRRDATE;
                    temptableRow[6] = claimHdrMaster.DOCNO;
                    temptableRow[7] = claimHdrMaster.DOCDATE;
                    temptableRow[8] = claimHdrMaster.F_TOPAIDAMT;
                    temptableRow[9] = claimHdrMaster.F_TOAMT;
                    temptableRow[10] = claimHdrMaster.NOCASES;
                    temptableRow[11] = claimHdrMaster.WEIGHTKG;
                    temptableRow[12] = claimHdrMaster.BP_REMARKS;
                    temptableRow[13] = claimHdrMaster.INVOICENO;
                    temptableRow[14] = claimHdrMaster.INVOICEDATE;
                    temptableRow[15] = claimHdrMaster.INVOICEAMT;
                    temptableRow[16] = claimHdrMaster.PROSPECTTYPEID;
                    temptableRow[17] = claimHdrMaster.PROSPECTID;
                    temptableRow[18] = claimHdrMaster.PROSPECTNAME;
                    temptableRow[19] = claimHdrMaster.PROSPECTADDRESS;
                    temptableRow[20] = claimHdrMaster.CLAIMSTATUSID;
                    temptableRow[21] = claimHdrMaster.GATEENTRYNO;
                    // Both null and DateTime.MinValue, the default for an unset DateTime, are
                    // treated as no date and sent as DBNull. Year 1 also lies outside the range of
                    // SQL Server's datetime type.
                    if (claimHdrMaster.GATEENTRYDATE != null && claimHdrMaster.GATEENTRYDATE != DateTime.MinValue)
                    {
                        temptableRow[22] = claimHdrMaster.GATEENTRYDATE;
                    }
                    else
                    {
                        temptableRow[22] = DBNull.Value;
                    }
                    temptableRow[23] = claimHdrMaster.OURSRNO;
                    if (claimHdrMaster.OURSRDATE != null && claimHdrMaster.OURSRDATE != DateTime.MinValue)
                    {
                        temptableRow[24] = claimHdrMaster.OURSRDATE;
                    }
                    else
                    {
                        temptableRow[24] = DBNull.Value;
                    }
                    temptableRow[25] = claimHdrMaster.OURREMARK;
                    temptableRow[26] = claimHdrMaster.TOTALDLRCLAIMQTY;
                    temptableRow[27] = claimHdrMaster.TOTALHORCVQTY;
                    temptableRow[28] = claimHdrMaster.RM_REMARKS;
                    temptableRow[29] = claimHdrMaster.TOTALVALUERECIVED;
                    temptableRow[30] = claimHdrMaster.TOTALVALUECLAIM;
                    temptableRow[31] = claimHdrMaster.CREATEDBY;
                    temptableRow[32] = claimHdrMaster.CREATORID;



                    parentclaimtable.Rows.Add(temptableRow);

                }


                if (claimDtlMasterList != null)
                {
                    // Column order must follow [dbo].[CLAIMDTL], because the cells below are
                    // filled by position.
                    childclaimtable.Columns.Add("CLAIMID", typeof(int));
                    childclaimtable.Columns.Add("PART_ID", typeof(int));
                    childclaimtable.Columns.Add("CLAIMREASONID", typeof(int));
                    childclaimtable.Columns.Add("REJECTEDQTY", typeof(decimal));
                    childclaimtable.Columns.Add("FRESHQTY", typeof(decimal));
                    childclaimtable.Columns.Add("TOTALQTY", typeof(decimal));
                    childclaimtable.Columns.Add("FOCQTY", typeof(decimal));
                    childclaimtable.Columns.Add("RCVREJECTEDQTY", typeof(decimal));
                    childclaimtable.Columns.Add("RCVFRESHQTY", typeof(decimal));
                    childclaimtable.Columns.Add("RCVFOCQTY", typeof(decimal));
                    childclaimtable.Columns.Add("RCVTOTALQTY", typeof(decimal));
                    childclaimtable.Columns.Add("TOTALDIFFQTY", typeof(decimal));
                    childclaimtable.Columns.Add("ACTCLAIMREASONID", typeof(int));
                    childclaimtable.Columns.Add("ITEMRATE", typeof(decimal));
                    childclaimtable.Columns.Add("ITEMVALUECLAIM", typeof(decimal));
                    childclaimtable.Columns.Add("ITEMVALUERECIVED", typeof(decimal));
                    childclaimtable.Columns.Add("REMARKS", typeof(string));


                    // Writes one row per detail. An empty list gives a table with columns but no
                    // rows.
                    foreach (ClaimDtlMaster _Obj in claimDtlMasterList)
                    {
                        DataRow temptableRow = childclaimtable.NewRow();
                        temptableRow[0] = _Obj.CLAIMID;
                        temptableRow[1] = _Obj.PART_ID;
                        temptableRow[2] = _Obj.CLAIMREASONID;
                        temptableRow[3] = _Obj.REJECTEDQTY;
                        temptableRow[4] = _Obj.FRESHQTY;
                        temptableRow[5] = _Obj.TOTALQTY;
                        temptableRow[6] = _Obj.FOCQTY;
                        // A null in these received-quantity, difference, rate and value columns is
                        // sent as 0. For example, a detail with no RCVTOTALQTY goes to the
                        // procedure with 0 in that column.
                        temptableRow[7] = _Obj.RCVREJECTEDQTY == null ? 0 : _Obj.RCVREJECTEDQTY;
                        temptableRow[8] = _Obj.RCVFRESHQTY;
                        temptableRow[9] = _Obj.RCVFOCQTY;
                        temptableRow[10] = _Obj.RCVTOTALQTY == null ? 0 : _Obj.RCVTOTALQTY;
                        temptableRow[11] = _Obj.TOTALDIFFQTY == null ? 0 : _Obj.TOTALDIFFQTY;
                        // Both null and 0 become 0, so an unset actual reason is always sent as 0.
                        temptableRow[12] = (_Obj.ACTCLAIMREASONID == null || _Obj.ACTCLAIMREASONID == 0) ? 0 : _Obj.ACTCLAIMREASONID;
                        temptableRow[13] = _Obj.ITEMRATE == null ? 0 : _Obj.ITEMRATE;
                        temptableRow[14] = _Obj.ITEMVALUECLAIM == null ? 0 : _Obj.ITEMVALUECLAIM;
                        temptableRow[15] = _Obj.ITEMVALUERECIVED == null ? 0 : _Obj.ITEMVALUERECIVED;

                        // A missing remark is sent as an empty string, not as NULL.
                        temptableRow[16] = _Obj.REMARKS == null ? "" : _Obj.REMARKS;
                        childclaimtable.Rows.Add(temptableRow);
                    }
                }

                // Receives the claim number set by the procedure, at most 30 characters. It is the
                // value this method returns.
                SqlParameter outParama = new SqlParameter("@CLAIMNO", SqlDbType.VarChar, 30);
                outParama.Direction = ParameterDirection.Output;
                SqlParameter ParentGrid = new SqlParameter("@CLAIMHDR", SqlDbType.Structured);
                // TypeName must name the user-defined table type on the server, or SQL Server
                // cannot bind the structured parameter.
                ParentGrid.TypeName = "[dbo].[CLAIMHDR]";
                ParentGrid.Value = parentclaimtable;
                SqlParameter ChildGrid = new SqlParameter("@CLAIMDTL", SqlDbType.Structured);
                ChildGrid.TypeName = "[dbo].[CLAIMDTL]";
                ChildGrid.Value = childclaimtable;

                // A SqlParameter whose value is null counts as not supplied, so a null appRemarks
                // is turned into DBNull.Value to send SQL NULL. The call's result is indexed by
                // parameter name to read the @CLAIMNO output.
                return _UOW.ExecuteSqlForStringReturn("USP_CLAIM_INSERTUPDATE @CLAIMHDR, @CLAIMDTL,@REMARKS,@CLAIMNO OUTPUT", ParentGrid, ChildGrid, new SqlParameter("@REMARKS", (object)appRemarks ?? DBNull.Value), outParama)["@CLAIMNO"];



            }

        }
        #endregion

        #region getClaimDetailByClaimDtlId
        public ClaimDtlMaster getClaimDetailByClaimDtlId(int claimdtlId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // FirstOrDefault gives null when no detail has this id. The mapper result is
                // returned as is.
                var claimDetails = _UOW.Repository<CLAIM_DTL>().GetAll().Where(m => m.CLAIMDTLID == claimdtlId).FirstOrDefault();
                ClaimDtlMaster _Obj = mapper.Map<ClaimDtlMaster>(claimDetails);

                return _Obj;
            }
        }
        #endregion

        #region getClaimDetailByClaimId
        public List<ClaimDtlMaster> getClaimDetailByClaimId(int claimId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // Returns all detail lines of one claim header; a claim with no lines gives an
                // empty list.
                var claimDetails = _UOW.Repository<CLAIM_DTL>().GetAll().Where(m => m.CLAIMID == claimId).ToList();
                List<ClaimDtlMaster> claimDetailList = mapper.Map<List<ClaimDtlMaster>>(claimDetails);
                return claimDetailList;
            }
        }
        #endregion

        #region getClaimhdrByClaimId
        public ClaimHdrMaster getClaimhdrByClaimId(int claimId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // FirstOrDefault gives null when no header has this id.
                var claimHdr = _UOW.Repository<CLAIM_HDR>().GetAll().Where(m => m.CLAIMID == claimId).FirstOrDefault();
                ClaimHdrMaster claimHdrMaster = mapper.Map<ClaimHdrMaster>(claimHdr);
                return claimHdrMaster;
            }
        }
        #endregion


        #region AddClaimReason
        public string AddClaimReason(ClaimReasonMaster master, List<ClaimReasonSubcategoryMaster> claimReasonSubcategoryMasterList)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // An existing reason, meaning one with a nonzero id, has all its subcategory
                // mappings removed first. The list passed in then fully replaces them, not merging
                // with them.
                if (master != null && master.CLAIMREASONID != 0)
                {
                    _UOW.ExecuteSql("USP_CLAIMREASON_DELETEMAPPINGBYCLAIMREASONID @CLAIMREASONID",
                    new SqlParameter("@CLAIMREASONID", master.CLAIMREASONID));
                }
                CM_CLAIMREASON result = mapper.Map<CM_CLAIMREASON>(master);
                // Nonzero id: the reason row is updated and the new mappings are inserted as
                // separate rows. Zero id: the mappings are attached to the new reason's
                // collection, so one Insert adds both the reason and its mappings.
                if (master.CLAIMREASONID != 0)
                {
                    List<CLAIMREASON_SUBCATEGORY_MAPPPING> subcatcategorymapping = mapper.Map<List<CLAIMREASON_SUBCATEGORY_MAPPPING>>(claimReasonSubcategoryMasterList);
                    _UOW.Repository<CM_CLAIMREASON>().Update(result);
                    _UOW.Repository<CLAIMREASON_SUBCATEGORY_MAPPPING>().InsertRange(subcatcategorymapping);

                }
                else
                {
                    List<CLAIMREASON_SUBCATEGORY_MAPPPING> subcatcategorymapping = mapper.Map<List<CLAIMREASON_SUBCATEGORY_MAPPPING>>(claimReasonSubcategoryMasterList);
                    result.CLAIMREASON_SUBCATEGORY_MAPPPING = subcatcategorymapping;
                    _UOW.Repository<CM_CLAIMREASON>().Insert(result);
                }

                // Save commits the update or insert made through the repositories. The mapping
                // delete above ran earlier through its own ExecuteSql call.
                _UOW.Save();
                // Returns CLAIMCODE as it stands on the entity after Save.
                return result.CLAIMCODE;
            }
        }
        #endregion

        #region IsClaimReasonNameAllow
        /// <summary>
        /// method for check duplicate claim resaon master
        /// </summary>
        /// <param name="ReasonName"></param>
        /// <param name="ReasonId"></param>
        /// <returns></returns>
        public bool IsClaimReasonNameAllow(string ReasonName, int ReasonId)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                // The reason's own id is left out, so saving an existing reason under its current
                // name is allowed. For example, if name "X" belongs to id 5, then ReasonId 5
                // returns true and ReasonId 0 returns false. The match uses ==.
                CM_CLAIMREASON master = _unitOfWork.Repository<CM_CLAIMREASON>().GetAll().Where(m => m.CLAIMREASONNAME == ReasonName && m.CLAIMREASONID != ReasonId).FirstOrDefault();
                bool flag = true;
                if (master != null)
                {
                    flag = false;
                }
                return flag;
            }
        }
        #endregion

        #region GetClaimDetailByClaimno
        public List<SAPRejectionOrderDetailMaster> GetClaimDetailByClaimno(string ClaimNumber)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                try
                {
                    // Rows from the procedure are mapped onto SAPRejectionOrderDetailMaster by the
                    // repository. The catch rethrows the exception unchanged.
                    return _unitOfWork.Repository<SAPRejectionOrderDetailMaster>().GetEntityByExecuteSql("USP_GETREJECTIONDTLBYCLAIMID @CLAIMNUMBER", new SqlParameter("@CLAIMNUMBER", ClaimNumber)).ToList();
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        #endregion

        #region UpdateCalimByClaimNumber
        public void UpdateCalimByClaimNumber(string ClaimNumber, string msg)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                CLAIM_HDR master = _unitOfWork.Repository<CLAIM_HDR>().GetAll().Where(m => m.CLAIMNO == ClaimNumber).FirstOrDefault();
                // The reply is compared case-insensitively with "TRUE". "true" or "True" sets
                // SAP_STATUS to 1. Any other text sets it to 0, which leaves the claim in
                // GetPendinClaimFromSAP results.
                if (msg.ToUpper()=="TRUE")
                {
                    master.SAP_STATUS = 1;
                }
                else
                {
                    master.SAP_STATUS = 0;
                }
                // Records the local server time of this reply and keeps the raw reply text in
                // SAP_DOC_NOTE.
                master.SAP_ORDER_DATE = DateTime.Now;
                master.SAP_DOC_NOTE = msg;
                _unitOfWork.Repository<CLAIM_HDR>().Update(master);
                _unitOfWork.Save();
            }

        }
        #endregion

        #region UpdateCalimReason

        public void UpdateCalimReason(ClaimReasonMaster claimReasonMaster)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                // The whole business object is mapped and updated, so every mapped column takes
                // the object's value. Subcategory mappings are not touched here, unlike in
                // AddClaimReason.
                CM_CLAIMREASON master = mapper.Map<CM_CLAIMREASON>(claimReasonMaster);
                _unitOfWork.Repository<CM_CLAIMREASON>().Update(master);
                _unitOfWork.Save();
            }

        }

        #endregion

        #region GetAllClaimReasonByPart

        public List<ClaimReasonMaster> GetAllClaimReasonByPart(int partId)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                try
                {
                    // Reasons for a part come from the procedure, not from a repository query.
                    // Errors are rethrown unchanged.
                    return _unitOfWork.Repository<ClaimReasonMaster>().GetEntityByExecuteSql("USP_GETCLAIMREASONBYPARTID @PARTID", new SqlParameter("@PARTID", partId)).ToList();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        #endregion

        #region UpdateClaimAttachmentPath
        /// <summary>
        /// Method for Update Attachment Path
        /// </summary>
        /// <param name="claimNumber"></param>
        public void UpdateClaimAttachmentPath(string claimNumber, string pathToSave)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork())
            {
                // First throws InvalidOperationException when no header has this claim number, so
                // nothing is saved in that case.
                CLAIM_HDR master = _unitOfWork.Repository<CLAIM_HDR>().GetAll().Where(m => m.CLAIMNO == claimNumber).First();
                master.MAIL_ATTACHMENT = pathToSave;
                _unitOfWork.Repository<CLAIM_HDR>().Update(master);
                _unitOfWork.Save();
            }
        }

        #endregion

        #region GetAllClaimNotDraftAndPlantId
        public List<ClaimHdrMaster> GetAllClaimNotDraftAndPlantId(int plantId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                try
                {
                    // Leaves out headers with CLAIMSTATUSID 0 and keeps only those for the given
                    // plant.
                    var claimHdrlList = _UOW.Repository<CLAIM_HDR>().GetAll().Where(m => m.CLAIMSTATUSID != 0 && m.PLANTID == plantId).ToList();
                    List<ClaimHdrMaster> List = mapper.Map<List<ClaimHdrMaster>>(claimHdrlList);
                    return List;
                }
                catch (Exception)
                {

                    throw;
                }

            }
        }

        #endregion
        #region GetAllInvoicedPartByDealerId

        public List<PartMaster> GetAllInvoicedPartByDealerId(int DealerId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // Pass-through to the procedure; its rows are mapped onto PartMaster.
                return _UOW.Repository<PartMaster>().GetEntityByExecuteSql("USP_GETALLINVOICEDPARTBYDEALERID @DEALERID", new SqlParameter("@DEALERID", DealerId)).ToList();
            }

        }
        #endregion

        #region GetAllSubCategoryByFilterId
        /// <summary>
        /// Get All Sub Category By using filter 
        /// </summary>
        /// <param name="UserAreaTypeId"></param>
        /// <param name="AreaId"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public List<SubCategoryMaster> GetAllSubCategoryByFilterId(int UserAreaTypeId, string DataFor, string AreaId, int UserId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // The four values are bound by name in the order the procedure text lists them:
                // area type, data-for, area id and user id.
                return _UOW.Repository<SubCategoryMaster>().GetEntityByExecuteSql("USP_GETITEMGROUPBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID", new SqlParameter("@AREATYPE", UserAreaTypeId), new SqlParameter("@DATAFOR", DataFor), new SqlParameter("@AREAID", AreaId), new SqlParameter("@USERID", UserId)).ToList();
            }
        }
        #endregion

        #region GetPartByPartId

        public PartMaster GetPartByPartId(int partId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // SingleOrDefault gives null when the part is missing and throws if more than one
                // row shares this PART_ID.
                var part = _UOW.Repository<PA_PART>().GetAll().Where(m => m.PART_ID == partId).SingleOrDefault();
                return mapper.Map<PA_PART, PartMaster>(part);
            }
        }

        #endregion

        #region GetClaimListApprovelBasedByUserId
        public List<ClaimHdrMaster> GetClaimListApprovelBasedByUserId(int userId)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // The procedure decides which claims this user can see for approval; the rows map
                // directly onto ClaimHdrMaster.
                return _UOW.Repository<ClaimHdrMaster>().GetEntityByExecuteSql("USP_GETCLAIMLISTBYUSERID @USERID", new SqlParameter("@USERID", userId)).ToList();
            }
        }
        #endregion

        #region GetClaimDtlByPartTable
        public DataSet GetClaimDtlByPartTable(DataTable parttbl, int dealerid, Int32 prospecttypeId, ref string ErrorMsg, string dataFor = "")
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                // The caller's parttbl must have the columns of [dbo].[CLAIMEXCEL] in the same
                // order, since they are matched by position.
                SqlParameter Table = new SqlParameter("@CLAIMNEXCEL", SqlDbType.Structured);
                Table.TypeName = "[dbo].[CLAIMEXCEL]";
                Table.Value = parttbl;
                // Size -1 declares varchar(max), so the procedure's message is not cut short.
                SqlParameter paramOutput = new SqlParameter("@MSG", SqlDbType.VarChar, -1);
                paramOutput.Direction = ParameterDirection.Output;
                DataSet ds = new DataSet();
                try
                {
                    ds = _UOW.GetDataSetByExecuteSql("USP_PO_GETCLAIMEXCEL", new SqlParameter("@DEALERID", dealerid), Table, paramOutput);
                    // The output value is read only after execution. SQL NULL comes back as
                    // DBNull.Value, whose ToString is an empty string, so ErrorMsg is then empty
                    // as well.
                    if (paramOutput != null && paramOutput.Value != null)
                    {
                        ErrorMsg = paramOutput.Value.ToString();
                    }
                    else
                    {
                        ErrorMsg = string.Empty;
                    }

                    return ds;
                }
                catch (Exception ex)
                {
                    // Any exception is caught and turned into ErrorMsg plus an empty DataSet, so
                    // callers must check ErrorMsg instead of catching exceptions.
                    ErrorMsg = ex.Message;
                    return new DataSet();
                }


            }

        }
        #endregion


    }
}
