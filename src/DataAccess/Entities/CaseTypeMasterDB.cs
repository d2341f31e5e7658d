/*
 * Stores and reads case types, the zone and employee mappings of each case type by revision,
 * complaints with their part details and attachments, and temporary per-part uploads. Every method
 * opens its own UnitOfWork in a using block, so calls share no state apart from the static mapper.
 * Repository changes reach the database only through Save on that same unit, while stored
 * procedures run straight through ExecuteSql, ExecuteSqlForStringReturn or GetEntityByExecuteSql.
 * Bulk writes copy business lists into DataTables and pass them as table-valued parameters, and
 * the procedure hands back a message or a complaint number through an output parameter. Reads
 * either filter repository queries with LINQ and map entities to BusinessObject types, or build
 * business objects directly from procedure result rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessObject;
using AutoMapper;
using DataAccess.Model;
using DataAccess.Interface;
using DataAccess.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace DataAccess.Entities
{
    /// <summary>
    /// Implements ICaseTypeMasterDB with no instance fields. Each method creates its unit of work
    /// and disposes it before returning, so no connection or tracked entity survives from one call
    /// to the next.
    /// </summary>
    public class CaseTypeMasterDB : Interface.ICaseTypeMasterDB
    {
        /// <summary>
        /// Read once from MapperSetting.Current.Setting when the class is first used. Every
        /// conversion between DataAccess.Model entities and BusinessObject types goes through it,
        /// so its configuration decides which properties are copied in either direction.
        /// </summary>
        static IMapper mapper = Generic.MapperSetting.Current.Setting;

        /// <summary>
        /// Maps the business object onto a new CM_CASETYPE and queues it for insert. The row is
        /// written only by the Save that follows. If the using block ends without that Save, the
        /// queued insert is dropped together with the unit.
        /// </summary>
        public void AddCaseType(BusinessObject.CaseTypeMaster casetypemaster)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                DataAccess.Model.CM_CASETYPE casetype_db = mapper.Map<DataAccess.Model.CM_CASETYPE>(casetypemaster);
                UOW.Repository<DataAccess.Model.CM_CASETYPE>().Insert(casetype_db);
                UOW.Save();
            }
        }
        /// <summary>
        /// Builds the entity from the argument instead of reading it first. The CASETYPEID carried
        /// by the argument therefore selects the row that Update targets, and the other values come
        /// from whatever the mapping copies.
        /// </summary>
        public void UpdateCaseType(BusinessObject.CaseTypeMaster casetype)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                DataAccess.Model.CM_CASETYPE _DBCaseType = mapper.Map<DataAccess.Model.CM_CASETYPE>(casetype);
                UOW.Repository<DataAccess.Model.CM_CASETYPE>().Update(_DBCaseType);
                UOW.Save();
            }
        }
        /// <summary>
        /// Removes the mappings of one case type for one revision through a stored procedure.
        /// ExecuteSql runs the statement itself, so no Save call follows.
        /// </summary>
        public void DeleteCaseRelation(int CaseTypeId,int Revision)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param1 = new SqlParameter("@CASETYPEID", CaseTypeId);
                SqlParameter param2 = new SqlParameter("@REVISION", Revision);
                // The placeholders in the command text are bound by name to the two SqlParameters,
                // so their names must stay identical.
                uow.ExecuteSql(@"USP_DELETECASETYPEDEPARTMENT_RELATION @CASETYPEID,@REVISION", param1, param2);
            }
        }
        /// <summary>
        /// Unlike the overload above, this one ignores revision and removes every zone and every
        /// employee mapping of the case type. Both DeleteRange calls are committed together by the
        /// single Save at the end.
        /// </summary>
        public void DeleteCaseRelation(int CaseTypeId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // ToList fixes the matching rows before DeleteRange receives them, so the delete
                // works on a settled list and not on a query that is still being read.
                uow.Repository<CASETYPE_ZONE_MAPPING>().DeleteRange(uow.Repository<CASETYPE_ZONE_MAPPING>().GetAll().Where(m => m.CASETYPEID == CaseTypeId).ToList());
                uow.Repository<CASETYPE_EMP_MAPPING>().DeleteRange(uow.Repository<CASETYPE_EMP_MAPPING>().GetAll().Where(m => m.CASETYPEID == CaseTypeId).ToList());
                uow.Save();
            }
        }
        /// <summary>
        /// Reads one case type by primary key and converts it with the shared mapper.
        /// </summary>
        public BusinessObject.CaseTypeMaster GetByCaseTypeId(int CaseTypeId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                CM_CASETYPE casetype = UOW.Repository<CM_CASETYPE>().GetById(CaseTypeId);
                var cast = mapper.Map<BusinessObject.CaseTypeMaster>(casetype);
                return cast;
            }
        }
        /// <summary>
        /// Sends both mapping lists to USP_CASETYPE_DEPARTMENT_INSERT in one call. Each list
        /// becomes a DataTable that SqlClient passes as a table-valued parameter, and such
        /// parameters are matched to the table type's columns by position. The column order built
        /// below must therefore equal the column order of [dbo].[CASETYPEZONEMAPPING] and
        /// [dbo].[CASETYPEEMPMAPPING].
        /// </summary>
        public void AddCaseRelation(List<BusinessObject.CaseType_ZoneMappingMaster> CaseTypeZoneMappingMaster, List<BusinessObject.CaseType_EmpMappingMaster> CaseTypeEmpMappingMaster)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                DataTable _CaseZoneMapping = new DataTable();
                DataTable _CaseEmpMapping = new DataTable();
                // The zone table columns in the exact order of the zone table type. If a column is
                // added, dropped or moved here, the type must change the same way.
                _CaseZoneMapping.Columns.Add("CASEZONEID", typeof(int));
                _CaseZoneMapping.Columns.Add("CASETYPEID", typeof(int));
                _CaseZoneMapping.Columns.Add("ZONEID", typeof(int));
                _CaseZoneMapping.Columns.Add("REVISION", typeof(int));
                _CaseZoneMapping.Columns.Add("ISACTIVE", typeof(string));
                _CaseZoneMapping.Columns.Add("CREATEDBY", typeof(string));
                _CaseZoneMapping.Columns.Add("CREATEDDATE", typeof(DateTime));
                _CaseZoneMapping.Columns.Add("MODIFIEDBY", typeof(string));
                _CaseZoneMapping.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                // Adds one row per zone mapping, and the list must not be null because foreach
                // reads it. An empty list still produces a valid, empty table parameter.
                foreach (var item in CaseTypeZoneMappingMaster)
                {

                    DataRow drow = _CaseZoneMapping.NewRow();
                    drow["CASEZONEID"] = item.CASEZONEID;
                    drow["CASETYPEID"] = item.CASETYPEID;
                    drow["ZONEID"] = item.ZONEID;
                    drow["REVISION"] = item.REVISION;
                    drow["ISACTIVE"] = item.ISACTIVE;
                    drow["CREATEDBY"] = item.CREATEDBY;
                    drow["CREATEDDATE"] = item.CREATEDDATE;
                    drow["MODIFIEDBY"] = item.MODIFIEDBY;
                    // MODIFIEDDATE is stamped with the local clock while the table is built, not
                    // taken from the item. The other columns copy the item as given.
                    drow["MODIFIEDDATE"] = DateTime.Now;
                    _CaseZoneMapping.Rows.Add(drow);
                }
                // The employee table columns follow their own table type. REVISION comes last
                // here, while in the zone table it is fourth, and each order must match its own
                // type.
                _CaseEmpMapping.Columns.Add("CASEEMPID", typeof(int));
                _CaseEmpMapping.Columns.Add("CASETYPEID", typeof(int));
                _CaseEmpMapping.Columns.Add("DEPARTMENTID", typeof(int));
                _CaseEmpMapping.Columns.Add("EMPID", typeof(int));
                _CaseEmpMapping.Columns.Add("FOLLOWUPID", typeof(int));
                _CaseEmpMapping.Columns.Add("WORKINGDAYS", typeof(int));
                _CaseEmpMapping.Columns.Add("DISPLAYORDER", typeof(int));
                _CaseEmpMapping.Columns.Add("APPROVAL_REQUIRED", typeof(string));
                _CaseEmpMapping.Columns.Add("ISACTIVE", typeof(string));
                _CaseEmpMapping.Columns.Add("CREATEDBY", typeof(string));
                _CaseEmpMapping.Columns.Add("CREATEDDATE", typeof(DateTime));
                _CaseEmpMapping.Columns.Add("MODIFIEDBY", typeof(string));
                _CaseEmpMapping.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                _CaseEmpMapping.Columns.Add("REVISION", typeof(int));
                // Adds one row per employee mapping, and the same non-null rule applies to this
                // list.
                foreach (var item in CaseTypeEmpMappingMaster)
                {
                    DataRow drow = _CaseEmpMapping.NewRow();
                    drow["CASEEMPID"] = item.CASEEMPID;
                    drow["CASETYPEID"] = item.CASETYPEID;
                    drow["DEPARTMENTID"] = item.DEPARTMENTID;
                    drow["EMPID"] = item.EMPID;
                    drow["FOLLOWUPID"] = item.FOLLOWUPID;
                    drow["WORKINGDAYS"] = item.WORKINGDAYS;
                    drow["DISPLAYORDER"] = item.DISPLAYORDER;
                    // APPROVAL_REQUIRED is always sent as an empty string, whatever the item
                    // holds.
                    drow["APPROVAL_REQUIRED"] = string.Empty;
                    drow["ISACTIVE"] = item.ISACTIVE;
                    drow["CREATEDBY"] = item.CREATEDBY;
                    drow["CREATEDDATE"] = item.CREATEDDATE;
                    drow["MODIFIEDBY"] = item.MODIFIEDBY;
                    drow["MODIFIEDDATE"] = DateTime.Now;
                    drow["REVISION"] = item.REVISION;
                    _CaseEmpMapping.Rows.Add(drow);
                }
                // An output parameter sized at 20 characters through which the procedure returns
                // its message.
                SqlParameter param1 = new SqlParameter("@MSG", SqlDbType.VarChar, 20);
                param1.Direction = ParameterDirection.Output;
                // SqlDbType.Structured together with TypeName tells SqlClient to stream the
                // DataTable as the named user-defined table type.
                SqlParameter param2 = new SqlParameter("@CASETYPEZONEMAPPING", SqlDbType.Structured);
                param2.TypeName = "[dbo].[CASETYPEZONEMAPPING]";
                param2.Value = _CaseZoneMapping;
                SqlParameter param3 = new SqlParameter("@CASETYPEEMPMAPPING", SqlDbType.Structured);
                param3.TypeName = "[dbo].[CASETYPEEMPMAPPING]";
                param3.Value = _CaseEmpMapping;
                // The employee table is listed first in the command text, then the zone table,
                // then @MSG OUTPUT. The parameters are passed in that same order, and each
                // placeholder is bound by name.
                var op = uow.ExecuteSqlForStringReturn(@"USP_CASETYPE_DEPARTMENT_INSERT @CASETYPEEMPMAPPING, @CASETYPEZONEMAPPING , @MSG OUTPUT", param3, param2, param1);
            }
        }

        /// <summary>
        /// Turns null into DBNull.Value and returns any other value unchanged. A DataRow column
        /// needs DBNull rather than null for a missing value, and a SqlParameter whose Value is
        /// DBNull sends SQL NULL. For example, an int? with no value boxes to null and becomes
        /// DBNull, while an int? holding 5 comes back as the boxed 5.
        /// </summary>
        public object DbNullIfNull(object obj)
        {
            if (obj == null)
                return DBNull.Value;
            else
                return obj;
        }
        public string AddComplaint(string ActionName ,BusinessObject.Complaint_HDRMaster COMPLAINTHDR,List<BusinessObject.Complaint_DTLMaster> COMPLAINTDTL, int User_Id, decimal ApproveValue, string ApprovalRemark, int? IsApproveBtn)
        {

            using (IUnitOfWork uow = new UnitOfWork())
            {

                // The header table holds one row at most. Its columns must follow the order of
                // [dbo].[COMPLAINTHDR].
                DataTable COMPLAINTHDR_DT = new DataTable();
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTCODE", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("CITYID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("PROSPECTTYPE_ID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("RECEIPTDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("DEALERID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("PROSPECTID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("CTYPEID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("CASETYPEID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("INVOICEID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTREMARK", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTSTATUS", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("APPROVEVALUE", typeof(decimal));
                COMPLAINTHDR_DT.Columns.Add("APPROVEBYID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("ATTACHEDDOCUMENT", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREATEDBY", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREATEDDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("MODIFIEDBY", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINT_SOURCE", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREDITNOTENUMBER", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREDITNOTEDATE", typeof(DateTime));
                // The header row is added only when a header object is supplied. Without one, the
                // table parameter is sent empty.
                if (COMPLAINTHDR != null)
                {
                    DataRow drow = COMPLAINTHDR_DT.NewRow();
                    drow["COMPLAINTID"] = COMPLAINTHDR.COMPLAINTID;
                    drow["COMPLAINTCODE"] = COMPLAINTHDR.COMPLAINTCODE;
                    drow["COMPLAINTDATE"] = COMPLAINTHDR.COMPLAINTDATE;
                    drow["CITYID"] = COMPLAINTHDR.CITYID;
                    // Optional header fields are treated in one of two ways. PROSPECTTYPE_ID,
                    // RECEIPT_DATE, DEALERID and CREDITNOTEDATE pass through DbNullIfNull and
                    // arrive as NULL. PROSPECTID, INVOICEID, APPROVEVALUE and APPROVEBYID are
                    // replaced by 0 below, so a header with INVOICEID null sends 0 in that column.
                    drow["PROSPECTTYPE_ID"] = DbNullIfNull(COMPLAINTHDR.PROSPECTTYPE_ID);
                    drow["RECEIPTDATE"] = DbNullIfNull(COMPLAINTHDR.RECEIPT_DATE);
                    drow["DEALERID"] = DbNullIfNull(COMPLAINTHDR.DEALERID);
                    // When PROSPECTID is null, the conditional yields a nullable zero, which boxes
                    // to the integer 0 stored in the row.
                    drow["PROSPECTID"] = COMPLAINTHDR.PROSPECTID == null ? 0 : COMPLAINTHDR.PROSPECTID;
                    drow["CTYPEID"] = COMPLAINTHDR.CTYPEID;
                    drow["CASETYPEID"] = COMPLAINTHDR.CASETYPEID;
                    drow["INVOICEID"] = COMPLAINTHDR.INVOICEID == null ? 0 : COMPLAINTHDR.INVOICEID;
                    drow["COMPLAINTREMARK"] = COMPLAINTHDR.COMPLAINTREMARK;
                    drow["COMPLAINTSTATUS"] = COMPLAINTHDR.COMPLAINTSTATUS;
                    // APPROVEVALUE falls back to 0 in the decimal column when the header carries
                    // no value.
                    drow["APPROVEVALUE"] = COMPLAINTHDR.APPROVEVALUE == null ? 0 : COMPLAINTHDR.APPROVEVALUE;
                    drow["APPROVEBYID"] = COMPLAINTHDR.APPROVEBYID == null ? 0 : COMPLAINTHDR.APPROVEBYID;
                    drow["ATTACHEDDOCUMENT"] = COMPLAINTHDR.ATTACHEDDOCUMENT;
                    drow["CREATEDBY"] = COMPLAINTHDR.CREATEDBY;
                    drow["CREATEDDATE"] = COMPLAINTHDR.CREATEDDATE;
                    drow["MODIFIEDBY"] = COMPLAINTHDR.MODIFIEDBY;
                    // MODIFIEDDATE is always the current local time, overriding whatever the
                    // header holds.
                    drow["MODIFIEDDATE"] = DateTime.Now;
                    // DataTable column lookup falls back to a case-insensitive match when no exact
                    // name exists, so this index reaches the COMPLAINT_SOURCE column.
                    drow["Complaint_Source"] = COMPLAINTHDR.COMPLAINT_SOURCE;
                    drow["CREDITNOTENUMBER"] = COMPLAINTHDR.CREDITNOTENUMBER;
                    drow["CREDITNOTEDATE"] = DbNullIfNull(COMPLAINTHDR.CREDITNOTEDATE);
                    COMPLAINTHDR_DT.Rows.Add(drow);

                }

                // The detail table has one row per part line. Its columns must follow the order of
                // [dbo].[COMPLAINTDTL].
                DataTable COMPLAINTDTL_DT = new DataTable();
   
                COMPLAINTDTL_DT.Columns.Add("COMPLAINTID", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("PARTID", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("RATING", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("IMAGENAME", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("IMAGEPATH", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("IMAGETYPE", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("REMARKS", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("CREATEDBY", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("CREATEDDATE", typeof(DateTime));
                COMPLAINTDTL_DT.Columns.Add("MODIFIEDBY", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                COMPLAINTDTL_DT.Columns.Add("INVQTY", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("INVRATE", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("CLAIMQTY", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("CLAIMVALUE", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("QUALITYRATING", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("INVOICEID", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("RECEIPTDATE", typeof(DateTime));
                // COMPLAINTDTL must not be null because foreach reads it. An empty list sends an
                // empty detail table.
                foreach (var item in COMPLAINTDTL)
                {

                    DataRow drow = COMPLAINTDTL_DT.NewRow();
                    drow["COMPLAINTID"] = item.COMPLAINTID;
                    drow["PARTID"] = item.PARTID;
                    drow["RATING"] = item.RATING;
                    drow["IMAGENAME"] = item.IMAGENAME;
                    drow["IMAGEPATH"] = item.IMAGEPATH;
                    drow["IMAGETYPE"] = item.IMAGETYPE;
                    drow["REMARKS"] = item.REMARKS;
                    drow["CREATEDBY"] = item.CREATEDBY;
                    drow["CREATEDDATE"] = item.CREATEDDATE;
                    drow["MODIFIEDBY"] = item.MODIFIEDBY;
                    drow["MODIFIEDDATE"] = DateTime.Now;
                    // Inventory quantity, rate, claim quantity and claim value are optional. A
                    // missing value is stored as NULL instead of 0.
                    drow["INVQTY"] = DbNullIfNull(item.INV_QTY);
                    drow["INVRATE"] = DbNullIfNull(item.INV_RATE);
                    drow["CLAIMQTY"] = DbNullIfNull(item.CLAIM_QTY);
                    drow["CLAIMVALUE"] = DbNullIfNull(item.CLAIM_VALUE);
                    drow["QUALITYRATING"] = item.QUALITYRATING;
                    // INVOICEID is copied here exactly as the item holds it. AddAppComplaint
                    // passes the same field through DbNullIfNull, and that is the only point where
                    // the two methods differ.
                    drow["INVOICEID"] = item.INVOICEID;
                    drow["RECEIPTDATE"] = DbNullIfNull(item.RECEIPT_DATE);
                    COMPLAINTDTL_DT.Rows.Add(drow);
                }

                // An output parameter sized at 20 characters that receives the complaint number.
                SqlParameter param1 = new SqlParameter("@COMPLAINTNO", SqlDbType.VarChar, 20);
                param1.Direction = ParameterDirection.Output;
                SqlParameter param2 = new SqlParameter("@COMPLAINTHDR", SqlDbType.Structured);
                param2.TypeName = "[dbo].[COMPLAINTHDR]";
                param2.Value = COMPLAINTHDR_DT;
                SqlParameter param3 = new SqlParameter("@COMPLAINTDTL", SqlDbType.Structured);
                param3.TypeName = "[dbo].[COMPLAINTDTL]";
                param3.Value = COMPLAINTDTL_DT;
         
                // Beyond the two tables, the procedure receives these scalars: the header ID, the
                // user, the approved value, the credit note number and date, the approval remark
                // and the final-approval flag. The credit note fields therefore travel twice, once
                // inside the header row and once as scalars. A null remark, credit note or
                // IsApproveBtn reaches the procedure as SQL NULL through DbNullIfNull.
                var outputValue = uow.ExecuteSqlForStringReturn(@"USP_COMPLAINT_INSERTUPDATE @ACTIONNAME, 
                            @COMPLAINTHDR, @COMPLAINTDTL,@COMPLAINTHDRID, @USERID, @APPROVEDVALUE,@CREDITNOTENUMBER,@CREDITNOTEDATE, @APPROVALREMARKS,@ISFINALVALUEAPPROVED, 
                            @COMPLAINTNO OUTPUT", new SqlParameter("ACTIONNAME", ActionName), param2, param3, new SqlParameter("@COMPLAINTHDRID", COMPLAINTHDR.COMPLAINTID), new SqlParameter("@USERID", User_Id),new SqlParameter("@APPROVEDVALUE",ApproveValue), new SqlParameter("@CREDITNOTENUMBER", DbNullIfNull(COMPLAINTHDR.CREDITNOTENUMBER)), new SqlParameter("@CREDITNOTEDATE", DbNullIfNull(COMPLAINTHDR.CREDITNOTEDATE)), new SqlParameter("@APPROVALREMARKS", DbNullIfNull(ApprovalRemark)), new SqlParameter("@ISFINALVALUEAPPROVED", DbNullIfNull(IsApproveBtn)), param1);
                // The unit returns output values keyed by parameter name, so the key string must
                // match param1's name exactly.
                return outputValue["@COMPLAINTNO"];
            }
        }

        /// <summary>
        /// Reads a header by key and fills in an approved value it does not hold yet. If
        /// APPROVEVALUE is null or 0, the method takes the COMPLAINT_APPROVAL row whose level
        /// equals the header's APPROVEDLEVEL and copies its approved value and credit note fields.
        /// For example, a header with APPROVEVALUE 0 and APPROVEDLEVEL 2 takes the values of the
        /// level-2 approval row.
        /// </summary>
        public BusinessObject.Complaint_HDRMaster GetComplaintHDRMasterByComplaintId(int ComplaintId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                COMPLAINT_HDR compalint_header = UOW.Repository<COMPLAINT_HDR>().GetById(ComplaintId);
                BusinessObject.Complaint_HDRMaster complaintHDr = mapper.Map<DataAccess.Model.COMPLAINT_HDR, BusinessObject.Complaint_HDRMaster>(compalint_header);
                // Everything below is skipped when the mapping produces no object, and that result
                // is returned as it is.
                if (complaintHDr != null)
                {
                    if ((complaintHDr.APPROVEVALUE == null) || (complaintHDr.APPROVEVALUE == 0))
                    {
                        // FirstOrDefault takes the first row with that complaint and level. If
                        // none exists, the header keeps its own values.
                        var compalint_Approval = (from s in UOW.Repository<DataAccess.Model.COMPLAINT_APPROVAL>().GetAll() where s.APPROVALLEVEL == complaintHDr.APPROVEDLEVEL && s.COMPLAINTID == complaintHDr.COMPLAINTID select s).FirstOrDefault();
                        if(compalint_Approval != null)
                        {
                            // The flag is set to false only when an approval row was found. With
                            // no row, it keeps the value the mapping gave it.
                            complaintHDr.IsValueFinalApproved = false;
                            complaintHDr.APPROVEVALUE = compalint_Approval.APPROVEDVALUE;
                            complaintHDr.CREDITNOTEDATE = compalint_Approval.CREDITNOTEDATE;
                            complaintHDr.CREDITNOTENUMBER = compalint_Approval.CREDITNOTENUMBER;

                        }
                    }
                    else
                    {
                        // A non-zero approved value on the header itself counts as the final
                        // value.
                        complaintHDr.IsValueFinalApproved = true;
                    }
                }

                return complaintHDr;
            }
        }

        /// <summary>
        /// Differs from the method above in how it picks the approval row. It takes the highest
        /// APPROVALLEVEL whose APPROVEDVALUE is not null, whatever the header's level. For example,
        /// with level 1 at 500, level 2 at null and level 3 at 450, level 3 is used. If level 3
        /// were null, level 1 would be used.
        /// </summary>
        public BusinessObject.Complaint_HDRMaster GetComplaintHDRMasterByComplaintIdNew(int ComplaintId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                COMPLAINT_HDR compalint_header = UOW.Repository<COMPLAINT_HDR>().GetById(ComplaintId);
                BusinessObject.Complaint_HDRMaster complaintHDr = mapper.Map<DataAccess.Model.COMPLAINT_HDR, BusinessObject.Complaint_HDRMaster>(compalint_header);
                if (complaintHDr != null)
                {
                    if ((complaintHDr.APPROVEVALUE == null) || (complaintHDr.APPROVEVALUE == 0))
                    {
                        var compalint_Approval = (from s in UOW.Repository<DataAccess.Model.COMPLAINT_APPROVAL>().GetAll() where s.COMPLAINTID == complaintHDr.COMPLAINTID && s.APPROVEDVALUE != null orderby s.APPROVALLEVEL descending select s).FirstOrDefault();
                        // The flag is cleared before the lookup, so it is false even when no
                        // approval row exists.
                        complaintHDr.IsValueFinalApproved = false;
                        if (compalint_Approval != null)
                        {
                            complaintHDr.APPROVEVALUE = compalint_Approval.APPROVEDVALUE;
                            complaintHDr.CREDITNOTEDATE = compalint_Approval.CREDITNOTEDATE;
                            complaintHDr.CREDITNOTENUMBER = compalint_Approval.CREDITNOTENUMBER;
                        }
                    }
                    else
                    {
                        complaintHDr.IsValueFinalApproved = true;
                    }
                }

                return complaintHDr;
            }
        }

        /// <summary>
        /// Loads every attachment row with ToList and only then filters by CDTLID in memory. The
        /// matching rows are then mapped to business objects.
        /// </summary>
        public List<Complaint_DTL_AttachmentMaster> GetComplaintDTLAttachmentByCDTLId(int CdtlId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                List<COMPLAINT_DTL_ATTACHMENT> compalintDTLAttatchment = UOW.Repository<COMPLAINT_DTL_ATTACHMENT>().GetAll().ToList();
                return mapper.Map<List<Complaint_DTL_AttachmentMaster>>(compalintDTLAttatchment.Where(m => m.CDTLID == CdtlId));
            }
        }
        /// <summary>
        /// Looks up CM_COMPLAINTTYPE by primary key, using the argument as that key.
        /// </summary>
        public BusinessObject.ComplaintTypeMaster GetByComplainTypeId(int ComplaintId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                CM_COMPLAINTTYPE complaintType = UOW.Repository<CM_COMPLAINTTYPE>().GetById(ComplaintId);
                var complatintType = mapper.Map<BusinessObject.ComplaintTypeMaster>(complaintType);
                return complatintType;
            }
        }
        /// <summary>
        /// Runs USP_DeleteComplaint for one complaint. What gets removed is decided by the
        /// procedure, and no Save is involved.
        /// </summary>
        public void DeleteComplaint(int COMPLAINTID)
        {
            using (DataAccess.Interface.IUnitOfWork uow = new DataAccess.Entities.UnitOfWork())
            {
                string SP = "USP_DeleteComplaint @COMPLAINTID";
                uow.ExecuteSql(SP, new SqlParameter("@COMPLAINTID", COMPLAINTID));
            }
        }

        /// <summary>
        /// Builds, for one complaint, the list of attachments on all its part lines. The header is
        /// joined to its details on COMPLAINTID, then to the attachments on CDTLID. These are inner
        /// joins, so details without attachments add nothing, and an unknown ComplaintId gives an
        /// empty list.
        /// </summary>
        public List<Complaint_DTL_AttachmentMaster> GetAllComplaintAttatchmentByComplaintId(int ComplaintId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var complaint = UOW.Repository<COMPLAINT_HDR>().GetAll().Where(m => m.COMPLAINTID == ComplaintId);
                var complaintDtl = UOW.Repository<COMPLAINT_DTL>().GetAll();


                // The query is only composed here. It runs when result is enumerated by ToList in
                // the loop below.
                var joinedResult = complaint.Join(complaintDtl, complaint => complaint.COMPLAINTID, complaintDtl => complaintDtl.COMPLAINTID, (complaint, complaintDtl) => new { complaint, complaintDtl }
                                          );
                var compalintDTLAttatchment = UOW.Repository<COMPLAINT_DTL_ATTACHMENT>().GetAll();

                var result = from h in joinedResult
                             join complaintAttatchment in compalintDTLAttatchment
                             on h.complaintDtl.CDTLID equals complaintAttatchment.CDTLID
                             select new
                             {
                                 // The projection keeps the attachment entity along with the part
                                 // ID and remarks of the detail line it belongs to.
                                 Attatchment = complaintAttatchment,
                                 partId = h.complaintDtl.PARTID,
                                 remark = h.complaintDtl.REMARKS
                             };
                List<Complaint_DTL_AttachmentMaster> _Attachments = new List<Complaint_DTL_AttachmentMaster>();
                foreach (var item in result.ToList())
                {
                    Complaint_DTL_AttachmentMaster _ATTACHMENT = new Complaint_DTL_AttachmentMaster();
                    _ATTACHMENT = mapper.Map<Complaint_DTL_AttachmentMaster>(item.Attatchment);
                    // The part ID and remark are set after mapping, so they replace anything the
                    // mapping put in those properties.
                    _ATTACHMENT.partId = item.partId;
                    _ATTACHMENT.remark = item.remark;
                    _Attachments.Add(_ATTACHMENT);
                }

                return _Attachments;
            }
        }
        /// <summary>
        /// Follows the same steps as AddComplaint: the same two tables, the same procedure and the
        /// same scalar parameters. The one difference is in the detail rows, where INVOICEID is
        /// sent through DbNullIfNull so a missing invoice arrives as NULL.
        /// </summary>
        public string AddAppComplaint(string ActionName, BusinessObject.Complaint_HDRMaster COMPLAINTHDR, List<BusinessObject.Complaint_DTLMaster> COMPLAINTDTL, int User_Id, decimal ApproveValue, string ApprovalRemark, int? IsApproveBtn)
        {

            using (IUnitOfWork uow = new UnitOfWork())
            {

                DataTable COMPLAINTHDR_DT = new DataTable();
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTCODE", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("CITYID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("PROSPECTTYPE_ID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("RECEIPTDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("DEALERID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("PROSPECTID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("CTYPEID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("CASETYPEID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("INVOICEID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTREMARK", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINTSTATUS", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("APPROVEVALUE", typeof(decimal));
                COMPLAINTHDR_DT.Columns.Add("APPROVEBYID", typeof(int));
                COMPLAINTHDR_DT.Columns.Add("ATTACHEDDOCUMENT", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREATEDBY", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREATEDDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("MODIFIEDBY", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                COMPLAINTHDR_DT.Columns.Add("COMPLAINT_SOURCE", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREDITNOTENUMBER", typeof(string));
                COMPLAINTHDR_DT.Columns.Add("CREDITNOTEDATE", typeof(DateTime));
                // As in AddComplaint, the header table stays empty when no header is given.
                if (COMPLAINTHDR != null)
                {
                    DataRow drow = COMPLAINTHDR_DT.NewRow();
                    drow["COMPLAINTID"] = COMPLAINTHDR.COMPLAINTID;
                    drow["COMPLAINTCODE"] = COMPLAINTHDR.COMPLAINTCODE;
                    drow["COMPLAINTDATE"] = COMPLAINTHDR.COMPLAINTDATE;
                    drow["CITYID"] = COMPLAINTHDR.CITYID;
                    drow["PROSPECTTYPE_ID"] = DbNullIfNull(COMPLAINTHDR.PROSPECTTYPE_ID);
                    drow["RECEIPTDATE"] = DbNullIfNull(COMPLAINTHDR.RECEIPT_DATE);
                    drow["DEALERID"] = DbNullIfNull(COMPLAINTHDR.DEALERID);
                    // PROSPECTID, INVOICEID, APPROVEVALUE and APPROVEBYID default to 0 in the
                    // header row, while the DbNullIfNull fields become NULL.
                    drow["PROSPECTID"] = COMPLAINTHDR.PROSPECTID == null ? 0 : COMPLAINTHDR.PROSPECTID;
                    drow["CTYPEID"] = COMPLAINTHDR.CTYPEID;
                    drow["CASETYPEID"] = COMPLAINTHDR.CASETYPEID;
                    drow["INVOICEID"] = COMPLAINTHDR.INVOICEID == null ? 0 : COMPLAINTHDR.INVOICEID;
                    drow["COMPLAINTREMARK"] = COMPLAINTHDR.COMPLAINTREMARK;
                    drow["COMPLAINTSTATUS"] = COMPLAINTHDR.COMPLAINTSTATUS;
                    drow["APPROVEVALUE"] = COMPLAINTHDR.APPROVEVALUE == null ? 0 : COMPLAINTHDR.APPROVEVALUE;
                    drow["APPROVEBYID"] = COMPLAINTHDR.APPROVEBYID == null ? 0 : COMPLAINTHDR.APPROVEBYID;
                    drow["ATTACHEDDOCUMENT"] = COMPLAINTHDR.ATTACHEDDOCUMENT;
                    drow["CREATEDBY"] = COMPLAINTHDR.CREATEDBY;
                    drow["CREATEDDATE"] = COMPLAINTHDR.CREATEDDATE;
                    drow["MODIFIEDBY"] = COMPLAINTHDR.MODIFIEDBY;
                    // Stamped with the current local time, not the caller's value.
                    drow["MODIFIEDDATE"] = DateTime.Now;
                    drow["Complaint_Source"] = COMPLAINTHDR.COMPLAINT_SOURCE;
                    drow["CREDITNOTENUMBER"] = COMPLAINTHDR.CREDITNOTENUMBER;
                    drow["CREDITNOTEDATE"] = DbNullIfNull(COMPLAINTHDR.CREDITNOTEDATE);
                    COMPLAINTHDR_DT.Rows.Add(drow);

                }

                DataTable COMPLAINTDTL_DT = new DataTable();

                COMPLAINTDTL_DT.Columns.Add("COMPLAINTID", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("PARTID", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("RATING", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("IMAGENAME", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("IMAGEPATH", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("IMAGETYPE", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("REMARKS", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("CREATEDBY", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("CREATEDDATE", typeof(DateTime));
                COMPLAINTDTL_DT.Columns.Add("MODIFIEDBY", typeof(string));
                COMPLAINTDTL_DT.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                COMPLAINTDTL_DT.Columns.Add("INVQTY", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("INVRATE", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("CLAIMQTY", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("CLAIMVALUE", typeof(decimal));
                COMPLAINTDTL_DT.Columns.Add("QUALITYRATING", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("INVOICEID", typeof(int));
                COMPLAINTDTL_DT.Columns.Add("RECEIPTDATE", typeof(DateTime));
                // Adds one detail row per part line. The list must not be null.
                foreach (var item in COMPLAINTDTL)
                {

                    DataRow drow = COMPLAINTDTL_DT.NewRow();
                    drow["COMPLAINTID"] = item.COMPLAINTID;
                    drow["PARTID"] = item.PARTID;
                    drow["RATING"] = item.RATING;
                    drow["IMAGENAME"] = item.IMAGENAME;
                    drow["IMAGEPATH"] = item.IMAGEPATH;
                    drow["IMAGETYPE"] = item.IMAGETYPE;
                    drow["REMARKS"] = item.REMARKS;
                    drow["CREATEDBY"] = item.CREATEDBY;
                    drow["CREATEDDATE"] = item.CREATEDDATE;
                    drow["MODIFIEDBY"] = item.MODIFIEDBY;
                    drow["MODIFIEDDATE"] = DateTime.Now;
                    drow["INVQTY"] = DbNullIfNull(item.INV_QTY);
                    drow["INVRATE"] = DbNullIfNull(item.INV_RATE);
                    drow["CLAIMQTY"] = DbNullIfNull(item.CLAIM_QTY);
                    drow["CLAIMVALUE"] = DbNullIfNull(item.CLAIM_VALUE);
                    drow["QUALITYRATING"] = item.QUALITYRATING;
                    // Here a missing invoice ID becomes NULL.
                    drow["INVOICEID"] = DbNullIfNull(item.INVOICEID);
                    drow["RECEIPTDATE"] = DbNullIfNull(item.RECEIPT_DATE);
                    COMPLAINTDTL_DT.Rows.Add(drow);
                }

                SqlParameter param1 = new SqlParameter("@COMPLAINTNO", SqlDbType.VarChar, 20);
                param1.Direction = ParameterDirection.Output;
                SqlParameter param2 = new SqlParameter("@COMPLAINTHDR", SqlDbType.Structured);
                param2.TypeName = "[dbo].[COMPLAINTHDR]";
                param2.Value = COMPLAINTHDR_DT;
                SqlParameter param3 = new SqlParameter("@COMPLAINTDTL", SqlDbType.Structured);
                param3.TypeName = "[dbo].[COMPLAINTDTL]";
                param3.Value = COMPLAINTDTL_DT;

                // Binds the same command text and parameters, in the same order, as AddComplaint.
                var outputValue = uow.ExecuteSqlForStringReturn(@"USP_COMPLAINT_INSERTUPDATE @ACTIONNAME, 
                            @COMPLAINTHDR, @COMPLAINTDTL,@COMPLAINTHDRID, @USERID, @APPROVEDVALUE,@CREDITNOTENUMBER,@CREDITNOTEDATE, @APPROVALREMARKS,@ISFINALVALUEAPPROVED, 
                            @COMPLAINTNO OUTPUT", new SqlParameter("ACTIONNAME", ActionName), param2, param3, new SqlParameter("@COMPLAINTHDRID", COMPLAINTHDR.COMPLAINTID), new SqlParameter("@USERID", User_Id), new SqlParameter("@APPROVEDVALUE", ApproveValue), new SqlParameter("@CREDITNOTENUMBER", DbNullIfNull(COMPLAINTHDR.CREDITNOTENUMBER)), new SqlParameter("@CREDITNOTEDATE", DbNullIfNull(COMPLAINTHDR.CREDITNOTEDATE)), new SqlParameter("@APPROVALREMARKS", DbNullIfNull(ApprovalRemark)), new SqlParameter("@ISFINALVALUEAPPROVED", DbNullIfNull(IsApproveBtn)), param1);
                // Returns the complaint number the procedure set in @COMPLAINTNO.
                return outputValue["@COMPLAINTNO"];
            }
        }

        /// <summary>
        /// Inner-joins case types to complaint types on CTYPEID and adds each complaint type's
        /// CTYPENAME to the mapped case type. Case types whose CTYPEID matches no complaint type
        /// are left out. The join runs when ToList is called in the loop.
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseType()
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var casetype = UOW.Repository<CM_CASETYPE>().GetAll();
                var complaintType = UOW.Repository<CM_COMPLAINTTYPE>().GetAll();
                var join = casetype
                       .Join(complaintType,
                             caseType => caseType.CTYPEID,
                             complaintType => complaintType.CTYPEID, (caseType, complaintType) => new
                             {
                                 CaseType = caseType,
                                 CTYPENAME = complaintType.CTYPENAME
                             });
                List<BusinessObject.CaseTypeMaster> caseTypeMaster = new List<BusinessObject.CaseTypeMaster>();
                foreach (var item in join.ToList())
                {
                    var casetypes = mapper.Map<BusinessObject.CaseTypeMaster>(item.CaseType);
                    // CTYPENAME is set after mapping because the case type entity has no complaint
                    // type name of its own to map.
                    casetypes.CTYPENAME = item.CTYPENAME;
                    caseTypeMaster.Add(casetypes);
                }
                return caseTypeMaster;
            }
        }

        /// <summary>
        /// Filters case types by ISACTIVE when status is given. With a null or empty status, the
        /// condition compares ISACTIVE with itself, which removes the status filter. For example,
        /// status "Y" keeps only rows with ISACTIVE "Y".
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseTypeByStatus(string status)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var casetype = UOW.Repository<CM_CASETYPE>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                var caseTypes = mapper.Map<List<DataAccess.Model.CM_CASETYPE>, List<BusinessObject.CaseTypeMaster>>(casetype);
                return caseTypes;
            }
        }
        /// <summary>
        /// Returns the case types that belong to one complaint type.
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseTypeByComplaintTypeId(int ComplaintTypeId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var casetype = UOW.Repository<CM_CASETYPE>().GetAll().Where(m => m.CTYPEID == ComplaintTypeId).ToList();
                var caseTypes = mapper.Map<List<DataAccess.Model.CM_CASETYPE>, List<BusinessObject.CaseTypeMaster>>(casetype);
                return caseTypes;
            }
        }
        /// <summary>
        /// Same as the overload above, but PLANTID must also match, so both conditions have to
        /// hold.
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseTypeByComplaintTypeId(int ComplaintTypeId , int plantId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var casetype = UOW.Repository<CM_CASETYPE>().GetAll().Where(m => m.CTYPEID == ComplaintTypeId && m.PLANTID==plantId).ToList();
                var caseTypes = mapper.Map<List<DataAccess.Model.CM_CASETYPE>, List<BusinessObject.CaseTypeMaster>>(casetype);
                return caseTypes;
            }
        }

        /// <summary>
        /// Returns the case types of one complaint type, filtered by status with the same
        /// null-or-empty rule as GetAllCaseTypeByStatus. Each result carries a display label made
        /// of the name and the approval days.
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseTypewithApprovalDaysByComplaintTypeId(int ComplaintTypeId, string status)
        {
           using (IUnitOfWork _UOW = new UnitOfWork())
            {
                var casetype = _UOW.Repository<CM_CASETYPE>().GetAll().Where(m => m.CTYPEID == ComplaintTypeId && m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status));

           
            // The projection keeps the whole entity for mapping and also pulls out the ID, name
            // and approval days used to build the label.
            var casetypeselect = casetype.Select(casetypelist => new { casetypelist, CaseTypeId = casetypelist.CASETYPEID, CaseTypeName = casetypelist.CASETYPENAME, ApprovalDays = casetypelist.APPROVALDAYS }).ToList();
            List<CaseTypeMaster> caseTypeMaster = new List<BusinessObject.CaseTypeMaster>();
            foreach (var item in casetypeselect)
            {
                var casetypes = mapper.Map<DataAccess.Model.CM_CASETYPE, CaseTypeMaster>(item.casetypelist);
                // Builds a label such as "Leakage : 7" from a CASETYPENAME of "Leakage" and an
                // APPROVALDAYS of 7.
                casetypes.CaseTypeWithApprovalDays = item.CaseTypeName + " : " + item.ApprovalDays;
                // CASETYPEID is reassigned from the entity after mapping, so it always holds the
                // entity's key.
                casetypes.CASETYPEID = item.CaseTypeId;
                caseTypeMaster.Add(casetypes);
            }
            return caseTypeMaster;
            }
        }
        /// <summary>
        /// Same as the method above, with a plant filter added. The two chained Where calls
        /// combine, so plant, complaint type and status must all match.
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseTypewithApprovalDaysByComplaintTypeIdPlantId(int ComplaintTypeId , int plantId, string status)
        {
            using (IUnitOfWork _UOW = new UnitOfWork())
            {
                var casetype = _UOW.Repository<CM_CASETYPE>().GetAll().Where(m => m.PLANTID == plantId).Where(m => m.CTYPEID == ComplaintTypeId && m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status));

                var casetypeselect = casetype.Select(casetypelist => new { casetypelist, CaseTypeId = casetypelist.CASETYPEID, CaseTypeName = casetypelist.CASETYPENAME, ApprovalDays = casetypelist.APPROVALDAYS }).ToList();
                List<CaseTypeMaster> caseTypeMaster = new List<BusinessObject.CaseTypeMaster>();
                foreach (var item in casetypeselect)
                {
                    var casetypes = mapper.Map<DataAccess.Model.CM_CASETYPE, CaseTypeMaster>(item.casetypelist);
                    casetypes.CaseTypeWithApprovalDays = item.CaseTypeName + " : " + item.ApprovalDays;
                    casetypes.CASETYPEID = item.CaseTypeId;
                    caseTypeMaster.Add(casetypes);
                }
                return caseTypeMaster;
            }
        }

        /// <summary>
        /// The stored procedure's result rows become CaseTypeMaster objects directly through
        /// GetEntityByExecuteSql, without the mapper. Which case types are returned for the user
        /// depends on the procedure.
        /// </summary>
        public List<CaseTypeMaster> GetAllCaseTypeDeptRelationList(int userId)
        {

            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param = new SqlParameter("@USERID", userId);
                List<CaseTypeMaster> ctmaster = uow.Repository<CaseTypeMaster>().GetEntityByExecuteSql("USP_CASETYPEDEPARTMENT_RELATIONLIST @USERID", param).ToList();
                return ctmaster;
            }
        }

        /// <summary>
        /// Returns true only when a case type exists with the same name, the same approval days and
        /// the same plant. For example, if ("X", 7, plant 1) exists, checking ("X", 10, plant 1)
        /// returns false.
        /// </summary>
        public bool IsCaseTypeNameExist(string casetypename,int approvaldays,int plantId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var casetypes = uow.Repository<CM_CASETYPE>().GetAll().Where(m => m.CASETYPENAME == casetypename && m.APPROVALDAYS == approvaldays && m.PLANTID==plantId).FirstOrDefault();
                bool isExist = false;
                if (casetypes != null)
                {
                    isExist = true;
                }
                return isExist;
            }
        }
        /// <summary>
        /// Returns the zone mappings of one case type for exactly one revision.
        /// </summary>
        public List<CaseType_ZoneMappingMaster> GetZoneMappingByCaseTypeId(int CaseTypeId,int Revision)
        {
            List<CaseType_ZoneMappingMaster> caseZoneMasters = new List<CaseType_ZoneMappingMaster>();
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var case_zone_map = UOW.Repository<CASETYPE_ZONE_MAPPING>().GetAll().Where(m => m.CASETYPEID == CaseTypeId && m.REVISION == Revision);
                // ToList materialises the rows while the unit is still open. The mapping loop then
                // works on entities already in memory.
                var zoneSelect = case_zone_map.Select(zone => new { ZoneMasterList = zone }).ToList();
                caseZoneMasters = new List<CaseType_ZoneMappingMaster>();
                foreach (var item in zoneSelect)
                {
                    var caseZoneMaster = mapper.Map<DataAccess.Model.CASETYPE_ZONE_MAPPING, CaseType_ZoneMappingMaster>(item.ZoneMasterList);
                    caseZoneMasters.Add(caseZoneMaster);
                }
            }
            // The list is returned after the unit is disposed. Only mapped business objects leave
            // the method.
            return caseZoneMasters;

        }

        /// <summary>
        /// Returns the employee mappings for one case type and revision, sorted by DISPLAYORDER
        /// ascending, so callers receive them in display sequence.
        /// </summary>
        public List<CaseType_EmpMappingMaster> GetEmpMappingByCaseTypeId(int CaseTypeId, int Revision)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var case_emp_map = UOW.Repository<CASETYPE_EMP_MAPPING>().GetAll().Where(m => m.CASETYPEID == CaseTypeId && m.REVISION == Revision).OrderBy(m => m.DISPLAYORDER).ToList();
                return mapper.Map<List<DataAccess.Model.CASETYPE_EMP_MAPPING>, List<CaseType_EmpMappingMaster>>(case_emp_map);
            }
        }

        public List<CaseType_CategoryMappingMaster> GetCategoryMappingByCaseTypeId(int CaseTypeId)
        {
            List<CaseType_CategoryMappingMaster> caseCategoryMasters = new List<CaseType_CategoryMappingMaster>();
            using (IUnitOfWork UOW = new UnitOfWork())
            {

            }
            return caseCategoryMasters;

        }
        /// <summary>
        /// Returns the complaint list that USP_COMPLAINT_GETCOMPLAINTVIEWBYUSERID produces for one
        /// user, built directly from its rows.
        /// </summary>
        public List<BusinessObject.Complaint_HDRMaster> GetAllComplaint(int UserId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param = new SqlParameter("@USERID", UserId);
                List<BusinessObject.Complaint_HDRMaster> ctmaster = uow.Repository<Complaint_HDRMaster>().GetEntityByExecuteSql("USP_COMPLAINT_GETCOMPLAINTVIEWBYUSERID @USERID", param).ToList();
                return ctmaster;
            }
        }
        /// <summary>
        /// Asks the procedure whether an approval already exists for this case type, customer and
        /// customer type. Only the first result row is read. The answer is true only when that row
        /// exists and its ExsistCount is above 0, so no row or a count of 0 gives false.
        /// </summary>
        public bool IsComplaintApprovalExsist(int CaseTypeId, int CustomerId, int CustomerTypeId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param = new SqlParameter("@CASETYPEID", CaseTypeId);
                SqlParameter param1 = new SqlParameter("@CUSTOMERID", CustomerId);
                SqlParameter param2 = new SqlParameter("@CUSTOMERTYPEID", CustomerTypeId);
                Complaint_HDRMaster ctmaster = uow.Repository<Complaint_HDRMaster>().GetEntityByExecuteSql("USP_COMPLAINT_ISCOMPLAINTAPPROVALEXSIST @CASETYPEID, @CUSTOMERID, @CUSTOMERTYPEID", param, param1, param2).FirstOrDefault();
                bool result = false;
                if (ctmaster != null)
                {
                    if (ctmaster.ExsistCount > 0)
                        result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// Returns complaint types filtered by ISACTIVE. A null or empty status removes the filter,
        /// as in GetAllCaseTypeByStatus.
        /// </summary>
        public List<ComplaintTypeMaster> GetAllComplaintTypeByStatus(string status)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var complaintType = UOW.Repository<CM_COMPLAINTTYPE>().GetAll().Where(m => m.ISACTIVE == (string.IsNullOrEmpty(status) ? m.ISACTIVE : status)).ToList();
                var complaintTypes = mapper.Map<List<DataAccess.Model.CM_COMPLAINTTYPE>, List<BusinessObject.ComplaintTypeMaster>>(complaintType);
                return complaintTypes;
            }
        }

        /// <summary>
        /// Loads every invoice header without any filter and maps the whole list.
        /// </summary>
        public List<Invoice_HDRMaster> GetAllInvoiceList()
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var invoice_hdr = UOW.Repository<INVOICE_HDR>().GetAll().ToList();
                var _invoice_hdr = mapper.Map<List<DataAccess.Model.INVOICE_HDR>, List<BusinessObject.Invoice_HDRMaster>>(invoice_hdr);
                return _invoice_hdr;
            }
        }
        public List<Complaint_DTLMaster> GetAllComplaintDTLMasterByComplaintId(int ComplaintId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param = new SqlParameter("@COMPALINTID", ComplaintId);
                List<BusinessObject.Complaint_DTLMaster> ctmasterlist = uow.Repository<Complaint_DTLMaster>().GetEntityByExecuteSql("USP_GETCOMPLAINTBYCOMPLAINTID @COMPALINTID", param).ToList();
                return ctmasterlist;
            }
        }

        /// <summary>
        /// Passes a screen number and a user to the procedure. Which complaints come back for
        /// approval is decided by the procedure.
        /// </summary>
        public List<BusinessObject.Complaint_HDRMaster> GetAllComplaintApprovalList(int UserId, int ScreenNo)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param = new SqlParameter("@SCREENNO", ScreenNo);
                SqlParameter param1 = new SqlParameter("@USERID", UserId);
                List<BusinessObject.Complaint_HDRMaster> ctmaster = uow.Repository<Complaint_HDRMaster>().GetEntityByExecuteSql("USP_COMPLAINT_GETCOMPLAINTLISTBYUSERID @SCREENNO,@USERID", param, param1).ToList();
                return ctmaster;
            }
        }

        /// <summary>
        /// Returns the approval history rows for one complaint, built directly from the procedure's
        /// result.
        /// </summary>
        public List<BusinessObject.Complaint_ApprovalMaster> GetComplaintDTLHistoryByComplaintId(int ComplaintId)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                SqlParameter param = new SqlParameter("@COMPLAINTID", ComplaintId);

                List<BusinessObject.Complaint_ApprovalMaster> compmaster = uow.Repository<Complaint_ApprovalMaster>().GetEntityByExecuteSql("USP_COMAPLINT_APPROVALHISTORY @COMPLAINTID", param).ToList();
                return compmaster;
            }
        }
        /// <summary>
        /// Returns the requested zone IDs that this case type does not already have in any revision
        /// other than Revision, as a comma-separated string. For example, with ZoneIds "3,5,8",
        /// zone 5 mapped in revision 1 and Revision set to 2, the result is "3,8". If every zone is
        /// already mapped, the result is an empty string.
        /// </summary>
        public string IsZoneExistByCaseTypeId(string ZoneIds, int CaseTypeId, int Revision)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                // Every comma-separated part must be an integer. An empty string or an empty part,
                // as in "1,,2", makes Convert.ToInt32 throw a FormatException.
                var zoneIdsList = ZoneIds.Split(',');
                List<int> zoneIds = new List<int>();
                foreach (var item in zoneIdsList)
                {
                    zoneIds.Add(Convert.ToInt32(item));
                }
                var casetype = UOW.Repository<CM_CASETYPE>().GetAll();
                var case_zone_map = UOW.Repository<CASETYPE_ZONE_MAPPING>().GetAll();
                // The join requires a CM_CASETYPE row for the mapping. The filter keeps only this
                // case type's mappings in other revisions whose zone is among the requested IDs,
                // and returns those zone IDs.
                var join = casetype
                          .Join(case_zone_map,
                                casetype => casetype.CASETYPEID,
                                casezone => casezone.CASETYPEID, (casetype, casezone) => new
                                {
                                    casetype,
                                    casezone
                                }).Where(m => zoneIds.Contains(m.casezone.ZONEID.Value)  && m.casezone.CASETYPEID == CaseTypeId && m.casezone.REVISION!=Revision).Select(m => m.casezone.ZONEID).ToList();

                string result = string.Empty;
                // Walks the requested IDs in their given order and keeps the ones the query did
                // not return. A repeated input ID therefore appears in the result as many times as
                // it was requested.
                foreach (var item in zoneIds)
                {
                    if (join.Contains(item) == false)
                    {
                        // The first kept ID is written without a leading comma, and each later one
                        // is appended after a comma.
                        result = (result == "" ? item.ToString() : result + "," + item.ToString());
                    }
                }
                return result;
            }

        }
        /// <summary>
        /// Finds the detail line for the part and complaint, then the attachment on that line with
        /// exactly the given IMAGEPATH, and deletes it. When no detail line matches, FirstOrDefault
        /// gives the default key, and the attachment search runs with that value.
        /// </summary>
        public void DeletePartAttatchment(int PARTID, int COMPLAINTID, string IMAGEPATH)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                // Only the first matching detail line is considered.
                var compid = UOW.Repository<COMPLAINT_DTL>().GetAll().Where(m => m.PARTID == PARTID && m.COMPLAINTID == COMPLAINTID).Select(m => m.CDTLID).FirstOrDefault();
                var complaintattatchment = UOW.Repository<COMPLAINT_DTL_ATTACHMENT>().GetAll().Where(m => m.CDTLID == compid && m.IMAGEPATH == IMAGEPATH).FirstOrDefault();
                UOW.Repository<COMPLAINT_DTL_ATTACHMENT>().Delete(complaintattatchment);
                UOW.Save();
            }
        }

        /// <summary>
        /// Clears the header's ATTACHEDDOCUMENT to an empty string and saves. The complaint row
        /// itself is kept.
        /// </summary>
        public void DeleteMainAttatchment(int COMPLAINTID)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var complaint = UOW.Repository<COMPLAINT_HDR>().GetById(COMPLAINTID);
                complaint.ATTACHEDDOCUMENT = "";
                UOW.Repository<COMPLAINT_HDR>().Update(complaint);
                UOW.Save();
            }
        }

        /// <summary>
        /// Stores one temporary upload per dealer, user and part. Any earlier rows for that
        /// combination are deleted first, then the new one is inserted.
        /// </summary>
        public void SaveComplaintAttatchment(TempComplaintAttatchmentMaster master)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var alreadyuploaded = UOW.Repository<TEMP_COMPLAINT_ATTATCHMENTS>().GetAll().Where(m => m.DealerId == master.DealerId && m.UserId == master.UserId && m.PartId == master.PartId).ToList();
                // The delete loop runs only when earlier uploads exist.
                if (alreadyuploaded.Count>0)
                {
                    foreach (var item in alreadyuploaded)
                    {                        
                        // Each earlier row is deleted by its Id and committed by its own Save.
                        // These deletions are therefore written before the insert is attempted.
                        UOW.Repository<TEMP_COMPLAINT_ATTATCHMENTS>().Delete(item.Id);
                        UOW.Save();
                    }
                }
                // Maps the business object onto a new entity and inserts it. The final Save
                // commits it.
                var attatchment = mapper.Map<TEMP_COMPLAINT_ATTATCHMENTS>(master);
                UOW.Repository<TEMP_COMPLAINT_ATTATCHMENTS>().Insert(attatchment);
                UOW.Save();
            }
        }

        /// <summary>
        /// Returns the first temporary upload for the dealer, user and part, converted with the
        /// shared mapper.
        /// </summary>
        public TempComplaintAttatchmentMaster GetComplaintTempAttatchment(int userId, int dealerId, int partId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var attatchment = UOW.Repository<TEMP_COMPLAINT_ATTATCHMENTS>().GetAll().Where(m => m.DealerId == dealerId && m.UserId == userId && m.PartId == partId).FirstOrDefault();
                var tempattatchment = mapper.Map<TEMP_COMPLAINT_ATTATCHMENTS, TempComplaintAttatchmentMaster>(attatchment);
                return tempattatchment;
            }
        }

        /// <summary>
        /// Deletes the first temporary upload that matches dealer, user and part, and saves.
        /// </summary>
        public void DeleteComplaintTempAttatchment(int userId, int dealerId, int partId)
        {
            using (IUnitOfWork UOW = new UnitOfWork())
            {
                var attatchment = UOW.Repository<TEMP_COMPLAINT_ATTATCHMENTS>().GetAll().Where(m => m.DealerId == dealerId && m.UserId == userId && m.PartId == partId).FirstOrDefault();
                UOW.Repository<TEMP_COMPLAINT_ATTATCHMENTS>().Delete(attatchment);
                UOW.Save();
            }
        }
    }
}
