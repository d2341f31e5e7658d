/*
 * Reads and writes collection records and their supporting lookups for the data-access layer. Each
 * method opens its own UnitOfWork in a using block, so no connection or change tracking is shared
 * between calls, and every result is produced before that unit is disposed. Reads either query
 * entity repositories and convert rows to business objects with the shared AutoMapper instance, or
 * run stored procedures that fill business objects directly. The only write of header and detail
 * rows together goes through insertCollection, which packs both into table-valued parameters for
 * one stored procedure call.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DataAccess.Entities
{
    public class CollectionDB : ICollectionDB
    {
        /// <summary>
        /// A single mapper configuration taken once from MapperSetting and shared by every instance
        /// and method of this class.
        /// </summary>
        static IMapper mapper = MapperSetting.Current.Setting;
        /// <summary>
        /// Runs the user collection-list procedure with four parameters. A null fromDate, toDate or
        /// category is sent as SQL NULL, and what NULL means for the filter is decided inside the
        /// procedure.
        /// </summary>
        public List<CollectionMaster> GetAllCollectionByUserId(int userId,DateTime? fromDate, DateTime? toDate,string category)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    System.Data.SqlClient.SqlParameter paramUserId = new System.Data.SqlClient.SqlParameter("@USERID", SqlDbType.Int);
                    paramUserId.Value = (object)userId ?? DBNull.Value;
                    System.Data.SqlClient.SqlParameter paramfromDate = new System.Data.SqlClient.SqlParameter("@FROMDATE", SqlDbType.DateTime);
                    paramfromDate.Value = (object)fromDate ?? DBNull.Value;
                    System.Data.SqlClient.SqlParameter paramtoDate = new System.Data.SqlClient.SqlParameter("@TODATE", SqlDbType.DateTime);
                    paramtoDate.Value = (object)toDate ?? DBNull.Value;
                    System.Data.SqlClient.SqlParameter paramcategory = new System.Data.SqlClient.SqlParameter("@CATEGORY", SqlDbType.VarChar);
                    paramcategory.Value = (object)category ?? DBNull.Value;
                    // The parameter names in the command text must match the SqlParameter names.
                    // ToList runs the query before the unit of work is disposed.
                    return unitOfWork.Repository<CollectionMaster>().GetEntityByExecuteSql("USP_GETCOLLECTIONLISTBYUSERID @USERID,@FROMDATE,@TODATE,@CATEGORY", paramUserId, paramfromDate, paramtoDate, paramcategory).ToList();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns headers whose SAP_STATUS is null or 0, so a header counts as pending both before
        /// a status is set and while it is still zero.
        /// </summary>
        public List<CollectionMaster> GetPendinCollectionFromSAP()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // ToList materializes the rows while the unit of work is still open, so the mapper
                // never reads from a disposed context.
                var collectionHdrList = unitOfWork.Repository<COLLECTION_HDR>().GetAll().Where(m => m.SAP_STATUS == null || m.SAP_STATUS == 0).ToList();
                return mapper.Map<List<CollectionMaster>>(collectionHdrList);
            }
        }

        /// <summary>
        /// Looks up a header for the dealer whose COLLECTIONSTATUS is 1. Only the first match is
        /// returned, and which row that is when several match depends on the order the repository
        /// yields.
        /// </summary>
        public CollectionMaster GetSavedCollectionByDealerId(int dealerId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // FirstOrDefault yields null when no row matches, and that null is what gets
                // passed to the mapper.
                var collection = unitOfWork.Repository<COLLECTION_HDR>().GetAll().Where(m=>m.DEALERID==dealerId && m.COLLECTIONSTATUS == 1).FirstOrDefault();
                return mapper.Map<CollectionMaster>(collection);
            }
        }

        /// <summary>
        /// Maps the business object back to a COLLECTION_HDR entity and marks it for update. Save
        /// commits the change before the unit of work is disposed.
        /// </summary>
        public void UpdateHDR(CollectionMaster collectionMaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var data = mapper.Map<COLLECTION_HDR>(collectionMaster);
                unitOfWork.Repository<COLLECTION_HDR>().Update(data);
                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Builds one collection with display names that the header does not store. Both joins are
        /// inner joins, so the method returns null when the collection id is missing and also when
        /// its dealer or deposit type has no matching row.
        /// </summary>
        public CollectionMaster GetCollectionByCollectionId(int CollectionId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // For example, a collection whose DEPOSITTYPEID has no MST_DEPOSITTYPE row drops
                // out at the second join, and the caller gets null even though the header exists.
                var CollectionView = (from coll in unitOfWork.Repository<COLLECTION_HDR>().GetAll()
                                      where coll.COLLECTIONID == CollectionId
                                      join dealer in unitOfWork.Repository<ADM_DEALER>().GetAll()
                                        on coll.DEALERID equals dealer.DEALER_ID
                                      select new
                                      {
                                          collection = coll,
                                          dealerName = dealer.DEALERNAME
                                      }).Join(
                                        unitOfWork.Repository<MST_DEPOSITTYPE>().GetAll(),
                                        h => h.collection.DEPOSITTYPEID,
                                        deposittype => deposittype.DEPOSITTYPEID,
                                        (h, deposittype) => new
                                        {
                                            collection = h.collection,
                                            dealerName = h.dealerName,
                                            depositTypeName = deposittype.DEPOSITTYPENAME
                                        }).FirstOrDefault();
                if (CollectionView == null)
                {
                    return null;
                }
                // Only the header entity goes through the mapper. The two names come from the
                // joined rows and are set afterwards.
                var data = mapper.Map<CollectionMaster>(CollectionView.collection);
                data.DEALERNAME = CollectionView.dealerName;
                data.DEPOSITTYPENAME = CollectionView.depositTypeName;
                return data;
            }
        }
        /// <summary>
        /// Runs the SAP-oriented lookup procedure and returns its first row, or null if it returns
        /// none.
        /// </summary>
        public CollectionMaster GetCollectionForSAPByCollectionId(int CollectionId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<CollectionMaster>().GetEntityByExecuteSql("USP_COLLECTION_GETCOLLECTIONFORSAPBYCOLLECTIONID @COLLECTIONID",
                    new System.Data.SqlClient.SqlParameter("@COLLECTIONID", CollectionId)).FirstOrDefault();

            }
        }
        /// <summary>
        /// Returns every detail row that the detail procedure yields for the given collection id.
        /// If there are none, the list is empty.
        /// </summary>
        public List<CollectionDtlMaster> GetCollectionDtlByCollectionId(int CollectionId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                return unitOfWork.Repository<CollectionDtlMaster>().GetEntityByExecuteSql("USP_COLLECTION_GETCOLLECTIONDTLBYCOLLECTIONID @COLLECTIONID",
                    new System.Data.SqlClient.SqlParameter("@COLLECTIONID", CollectionId)).ToList();

            }
        }

        /// <summary>
        /// Sends a header and its detail lines to USP_COLLECTION_INSERTUPDATE as two table-valued
        /// parameters, together with the action name and user id, and returns the collection code
        /// that the procedure writes to its output parameter.
        /// </summary>
        public string insertCollection(CollectionMaster collectionMaster, List<CollectionDtlMaster> collectionDtlMasterList, string ActionName, int User_Id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Both tables are created even when their input is null. In that case the table
                // has no columns and no rows.
                DataTable collectionMst = new DataTable();
                DataTable collectionDtl = new DataTable();
                if (collectionMaster != null)
                {
                    // Columns are added in the order of the [dbo].[COLLECTIONHDR] table type that
                    // the procedure receives. The rows below are filled by position, so each index
                    // must stay aligned with the order in which these columns are added.
                    collectionMst.Columns.Add("COLLECTIONID", typeof(int));
                    collectionMst.Columns.Add("COLLECTIONCODE", typeof(string));
                    collectionMst.Columns.Add("DEALERID", typeof(int));
                    collectionMst.Columns.Add("EMPID", typeof(int));
                    collectionMst.Columns.Add("PAYMENTMODEID", typeof(int));
                    collectionMst.Columns.Add("DEPOSITTYPEID", typeof(int));
                    collectionMst.Columns.Add("BANKNAME", typeof(string));
                    collectionMst.Columns.Add("C_REFDOCNO", typeof(string));
                    collectionMst.Columns.Add("C_REFDOCDATE", typeof(DateTime));
                    collectionMst.Columns.Add("SLIPNO", typeof(string));
                    collectionMst.Columns.Add("SLIPDATE", typeof(DateTime));
                    collectionMst.Columns.Add("COLLECTIONDATE", typeof(DateTime));
                    collectionMst.Columns.Add("COLLECTIONAMOUNT", typeof(decimal));
                    collectionMst.Columns.Add("COLLECTIONSTATUS", typeof(int));
                    collectionMst.Columns.Add("REMARKS", typeof(string));
                    collectionMst.Columns.Add("CREATEDBY", typeof(string));
                    collectionMst.Columns.Add("CREATEDDATE", typeof(DateTime));
                    collectionMst.Columns.Add("MODIFIEDBY", typeof(string));
                    collectionMst.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                    collectionMst.Columns.Add("APPROVALREMARK", typeof(string));
                    collectionMst.Columns.Add("DOCUMENTNAME", typeof(string));
                    collectionMst.Columns.Add("DOCUMENTPATH", typeof(string));
                    DataRow collectionHdrRow = collectionMst.NewRow();

                    collectionHdrRow[0] = collectionMaster.COLLECTIONID;
                    collectionHdrRow[1] = collectionMaster.COLLECTIONCODE;
                    collectionHdrRow[2] = collectionMaster.DEALERID;
                    collectionHdrRow[3] = collectionMaster.EMPID;
                    collectionHdrRow[4] = collectionMaster.PAYMENTMODEID;
                    collectionHdrRow[5] = collectionMaster.DEPOSITTYPEID;
                    collectionHdrRow[6] = collectionMaster.BANKNAME;
                    collectionHdrRow[7] = collectionMaster.C_REFDOCNO;
                    // A date that is unset or equal to DateTime.MinValue is written as DBNull, so
                    // a default-constructed date is treated as missing. The same rule applies to
                    // every date column in both tables.
                    if (collectionMaster.C_REFDOCDATE.HasValue && collectionMaster.C_REFDOCDATE != DateTime.MinValue)
                    {
                        collectionHdrRow[8] = collectionMaster.C_REFDOCDATE;
                    }
                    else
                    {
                        collectionHdrRow[8] = DBNull.Value;
                    }
                    collectionHdrRow[9] = collectionMaster.SLIPNO;
                    if (collectionMaster.SLIPDATE.HasValue && collectionMaster.SLIPDATE != DateTime.MinValue)
                    {
                        collectionHdrRow[10] = collectionMaster.SLIPDATE;
                    }
                    else
                    {
                        collectionHdrRow[10] = DBNull.Value;
                    }
                    if (collectionMaster.COLLECTIONDATE.HasValue && collectionMaster.COLLECTIONDATE != DateTime.MinValue)
                    {
                        collectionHdrRow[11] = collectionMaster.COLLECTIONDATE;
                    }
                    else
                    {
                        collectionHdrRow[11] = DBNull.Value;
                    }
                    collectionHdrRow[12] = collectionMaster.COLLECTIONAMOUNT;
                    // A null status is sent as 0.
                    collectionHdrRow[13] = collectionMaster.COLLECTIONSTATUS == null ? 0 : collectionMaster.COLLECTIONSTATUS;
                    collectionHdrRow[14] = collectionMaster.REMARKS;
                    collectionHdrRow[15] = collectionMaster.CREATEDBY;
                    if (collectionMaster.CREATEDDATE.HasValue && collectionMaster.CREATEDDATE != DateTime.MinValue)
                    {
                        collectionHdrRow[16] = collectionMaster.CREATEDDATE;
                    }
                    else
                    {
                        collectionHdrRow[16] = DBNull.Value;
                    }
                    collectionHdrRow[17] = collectionMaster.MODIFIEDBY;

                    if (collectionMaster.MODIFIEDDATE.HasValue && collectionMaster.MODIFIEDDATE != DateTime.MinValue)
                    {
                        collectionHdrRow[18] = collectionMaster.MODIFIEDDATE;
                    }
                    else
                    {
                        collectionHdrRow[18] = DBNull.Value;
                    }
                    collectionHdrRow[19] = collectionMaster.APPROVALREMARK;
                    collectionHdrRow[20] = collectionMaster.DOCUMENTNAME;
                    collectionHdrRow[21] = collectionMaster.DOCUMENTPATH;
                    // Only one header row is ever added per call.
                    collectionMst.Rows.Add(collectionHdrRow);
                }

                // Detail columns follow the [dbo].[COLLECTIONDTL] table type in the same
                // positional way as the header. One row is added for each item in the list, and an
                // empty list sends a table with columns but no rows.
                if (collectionDtlMasterList != null)
                {
                    collectionDtl.Columns.Add("COLLECTIONDTLID", typeof(int));
                    collectionDtl.Columns.Add("ISAMOUNTRECEIVER", typeof(string));
                    collectionDtl.Columns.Add("RECIVEDAMOUNT", typeof(decimal));
                    collectionDtl.Columns.Add("CREATEDBY", typeof(string));
                    collectionDtl.Columns.Add("CREATEDDATE", typeof(DateTime));
                    collectionDtl.Columns.Add("MODIFIEDBY", typeof(string));
                    collectionDtl.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                    collectionDtl.Columns.Add("INVOICEID", typeof(int));
                    foreach (CollectionDtlMaster clctnDtlMaster in collectionDtlMasterList)
                    {
                        DataRow collectionDtlRow = collectionDtl.NewRow();
                        // A null detail id becomes 0. For example, a new line with no
                        // COLLECTIONDTLID is sent as 0, while an existing line keeps its id.
                        collectionDtlRow[0] = clctnDtlMaster.COLLECTIONDTLID == null ? 0 : clctnDtlMaster.COLLECTIONDTLID;
                        // A null received flag is sent as an empty string, not as NULL.
                        collectionDtlRow[1] = clctnDtlMaster.ISAMOUNTRECEIVED == null ? "" : clctnDtlMaster.ISAMOUNTRECEIVED;
                        collectionDtlRow[2] = clctnDtlMaster.RECIVEDAMOUNT;
                        collectionDtlRow[3] = clctnDtlMaster.CREATEDBY;
                        if (clctnDtlMaster.CREATEDDATE.HasValue && clctnDtlMaster.CREATEDDATE != DateTime.MinValue)
                        {
                            collectionDtlRow[4] = clctnDtlMaster.CREATEDDATE;
                        }
                        else
                        {
                            collectionDtlRow[4] = DBNull.Value;
                        }
                        collectionDtlRow[5] = clctnDtlMaster.MODIFIEDBY;

                        if (clctnDtlMaster.MODIFIEDDATE.HasValue && clctnDtlMaster.MODIFIEDDATE != DateTime.MinValue)
                        {
                            collectionDtlRow[6] = clctnDtlMaster.MODIFIEDDATE;
                        }
                        else
                        {
                            collectionDtlRow[6] = DBNull.Value;
                        }
                        // A missing invoice id is sent as NULL.
                        collectionDtlRow[7] = (object)clctnDtlMaster.INVOICEID ?? DBNull.Value;


                        collectionDtl.Rows.Add(collectionDtlRow);
                    }
                }
                // The output parameter is sized to 30 characters, which caps the length of the
                // code that can be returned.
                System.Data.SqlClient.SqlParameter collectionCodeOutput = new System.Data.SqlClient.SqlParameter("@COLLECTIONCODE", SqlDbType.VarChar, 30);
                collectionCodeOutput.Direction = System.Data.ParameterDirection.Output;
                System.Data.SqlClient.SqlParameter parameterHdr = new System.Data.SqlClient.SqlParameter("@COLLECTIONHDR", SqlDbType.Structured);
                // TypeName must name the server's table type so the Structured parameter can be
                // matched to it.
                parameterHdr.TypeName = "[dbo].[COLLECTIONHDR]";
               
                parameterHdr.Value = collectionMst;

                System.Data.SqlClient.SqlParameter parameterDtl = new System.Data.SqlClient.SqlParameter("@COLLECTIONDTL", SqlDbType.Structured);
                parameterDtl.TypeName = "[dbo].[COLLECTIONDTL]";

                parameterDtl.Value = collectionDtl;
                // ExecuteSqlForStringReturn gives back values keyed by parameter name. This call
                // reads the "@COLLECTIONCODE" entry, so the key must match the output parameter's
                // name exactly.
                return unitOfWork.ExecuteSqlForStringReturn("USP_COLLECTION_INSERTUPDATE @COLLECTIONHDR, @COLLECTIONDTL, @ACTIONNAME, @USERID, @COLLECTIONCODE OUTPUT", parameterHdr, parameterDtl
                    , new System.Data.SqlClient.SqlParameter("@ACTIONNAME", ActionName)
                    , new System.Data.SqlClient.SqlParameter("@USERID", User_Id), collectionCodeOutput)["@COLLECTIONCODE"];
            }
        }



        /// <summary>
        /// Runs the SYNC_PART_DTL procedure, the same one InsertStgtoDmsPART runs.
        /// </summary>
        public void InsertStgtoDms()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                unitOfWork.ExecuteSql("SYNC_PART_DTL");
            }
        }


        /// <summary>
        /// Runs the part sync procedure with no parameters.
        /// </summary>
        public void InsertStgtoDmsPART()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                unitOfWork.ExecuteSql("SYNC_PART_DTL");
            }
        }
        /// <summary>
        /// Runs the dealer master sync procedure. Any exception from it is rethrown unchanged to
        /// the caller.
        /// </summary>
        public void InsertStgtoDmsDEALER()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try { 
                unitOfWork.ExecuteSql("Sync_Dealer_Master");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Runs the invoice sync procedure. As with the dealer sync, any exception is passed on
        /// unchanged.
        /// </summary>
        public void InsertStgtoDmsINVOICE()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    unitOfWork.ExecuteSql("SYNC_INVOICE_DTL");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns every deposit type with no filter. The mapper enumerates the rows before the
        /// unit of work is disposed.
        /// </summary>
        public List<DepositTypeMaster> GetAllDepositType()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var depositTypeList = unitOfWork.Repository<MST_DEPOSITTYPE>().GetAll();
                return mapper.Map<List<DepositTypeMaster>>(depositTypeList);
            }
        }
        /// <summary>
        /// Returns every payment mode, mapped in the same way as the deposit types.
        /// </summary>
        public List<PaymentModeMaster> GetAllPaymentMode()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var paymentModeList = unitOfWork.Repository<MST_PAYMENTMODE>().GetAll();
                return mapper.Map<List<PaymentModeMaster>>(paymentModeList);
            }
        }

        /// <summary>
        /// The dealer filter is not materialized here. The mapper enumerates it while building the
        /// list, which happens inside the using block.
        /// </summary>
        public List<Invoice_HDRMaster> GetAllInvoiceByDealerId(int DealerId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var Invoice_HDRList = unitOfWork.Repository<INVOICE_HDR>().GetAll().Where(m => m.DEALERID == DealerId);
                return mapper.Map<List<Invoice_HDRMaster>>(Invoice_HDRList);
            }
        }

        /// <summary>
        /// Takes a dealer id, not an invoice id, and returns the detail-shaped rows produced by the
        /// pending-invoice-by-dealer procedure.
        /// </summary>
        public List<CollectionDtlMaster> GetLineItemCollectionInfoInvoiceId(int DealerId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                try
                {
                    return unitOfWork.Repository<CollectionDtlMaster>().GetEntityByExecuteSql("USP_COLLECTION_PENDINGINVOICEBYDEALERID @DEALERID",
                    new System.Data.SqlClient.SqlParameter("@DEALERID", DealerId)).ToList();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Returns invoice headers built directly from the rows of the pending-invoice procedure
        /// for the dealer, with no mapping step.
        /// </summary>
        public List<Invoice_HDRMaster> GetAllPendingAmountInvoiceByDealerId(int DealerId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                 return unitOfWork.Repository<Invoice_HDRMaster>().GetEntityByExecuteSql("USP_COLLECTION_PENDINGINVOICE @DEALERID",
                 new System.Data.SqlClient.SqlParameter("@DEALERID", DealerId)).ToList();
            }
        }
    }
}
