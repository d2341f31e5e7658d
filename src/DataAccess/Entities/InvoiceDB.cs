/*
 * Moves SAP-sourced invoice, dispatch (DA), account-statement and outstanding data into the
 * database, and reads invoice, DA and account records back out. Bulk paths copy each incoming list
 * into a DataTable and pass it as one table-valued parameter to a stored procedure. Single-record
 * paths map a business object to an entity with the shared AutoMapper instance and insert or
 * update it through a generic repository. Read paths query a repository and map the entity back to
 * a business object. Each public method opens and disposes its own UnitOfWork, so the only state
 * methods share is the static mapper, and calls need no particular order.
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
using System.Transactions;

namespace DataAccess.Entities
{
    /// <summary>
    /// Every method wraps its work in a using block on a new UnitOfWork. No connection, transaction
    /// or tracked entity lives longer than one call, and an instance holds no state of its own.
    /// </summary>
    public class InvoiceDB : IInvoiceDB
    {  
        /// <summary>
        /// This is resolved once when the type initializes and is shared by all instances and
        /// threads. Every entity-to-business-object conversion in this class goes through this one
        /// configuration.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;

        /// <summary>
        /// Looks up a header row by key through the repository's GetById and maps it to
        /// Invoice_HDRMaster while the unit of work is still open.
        /// </summary>
        public Invoice_HDRMaster GetByInvoiceId(int invoiceid)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                var po = work.Repository<INVOICE_HDR>().GetById(invoiceid);
                // Mapping happens inside the using block, so any lazily loaded navigation values
                // are read before the context is disposed.
                return mapper.Map<Invoice_HDRMaster>(po);
            }
        }
        /// <summary>
        /// Builds a 34-column DataTable from the SAP invoice lines, stamps every row with syncDate,
        /// and sends the whole batch in one call to the SYNC_INVOICEDTL_STG procedure. One call
        /// carries any number of lines, so a batch of 500 lines is still a single database round
        /// trip.
        /// </summary>
        public string insertInvoice(List<SAPInvoiceDetailMaster> invoiceDetailMasterList, DateTime syncDate)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // The table is created before the null check, so it exists even when no list is
                // supplied.
                DataTable invoicedtl = new DataTable();
                var outputStatus = new SqlParameter("@MSG", SqlDbType.VarChar, 30); 
                outputStatus.Direction = ParameterDirection.Output;
                // With a null list, no columns or rows are added. The structured parameter below
                // is still built and sent, and it carries a DataTable with no columns.
                if (invoiceDetailMasterList != null)
                {
                    // A DataTable passed as a structured parameter is matched to the server table
                    // type by column position, not by name. This Add order must therefore follow
                    // the column order of [dbo].[INVOICEDTL], and the index assignments in the
                    // loop must follow this order.
                    invoicedtl.Columns.Add("CustomerNumber", typeof(System.String));
                    invoicedtl.Columns.Add("CustomerName", typeof(System.String));
                    invoicedtl.Columns.Add("InvoiceNumber", typeof(System.String));
                    invoicedtl.Columns.Add("InvoiceDate", typeof(System.String));
                    invoicedtl.Columns.Add("Particulars", typeof(System.String));
                    invoicedtl.Columns.Add("Debit", typeof(System.String));
                    invoicedtl.Columns.Add("Credit", typeof(System.String));
                    invoicedtl.Columns.Add("NumberOfDays", typeof(System.String));
                    invoicedtl.Columns.Add("LRNumber", typeof(System.String));
                    invoicedtl.Columns.Add("LRDate", typeof(System.String));
                    invoicedtl.Columns.Add("Type", typeof(System.String));
                    invoicedtl.Columns.Add("BillAdd", typeof(System.String));
                    invoicedtl.Columns.Add("ShipAdd", typeof(System.String));
                    invoicedtl.Columns.Add("TransportMode", typeof(System.String));
                    invoicedtl.Columns.Add("VehicleNumber", typeof(System.String));
                    invoicedtl.Columns.Add("Transport", typeof(System.String));
                    invoicedtl.Columns.Add("PreparationDate", typeof(System.String));
                    invoicedtl.Columns.Add("PreparationTime", typeof(System.String));
                    invoicedtl.Columns.Add("EWayBill", typeof(System.String));
                    invoicedtl.Columns.Add("PONumber", typeof(System.String));
                    invoicedtl.Columns.Add("PODate", typeof(System.String));
                    invoicedtl.Columns.Add("WebRefNumber", typeof(System.String));
                    invoicedtl.Columns.Add("MaterialNumber", typeof(System.String));
                    invoicedtl.Columns.Add("MaterialDescription", typeof(System.String));
                    invoicedtl.Columns.Add("HSNCode", typeof(System.String));
                    invoicedtl.Columns.Add("TotalQuantity", typeof(System.String));
                    invoicedtl.Columns.Add("UnitPrice", typeof(System.String));
                    invoicedtl.Columns.Add("BasicValue", typeof(System.String));
                    invoicedtl.Columns.Add("Discount", typeof(System.String));
                    invoicedtl.Columns.Add("Insurance", typeof(System.String));
                    invoicedtl.Columns.Add("IGST", typeof(System.String));
                    invoicedtl.Columns.Add("CGST", typeof(System.String));
                    invoicedtl.Columns.Add("SGST", typeof(System.String));
                    // This is the only non-string column in the table. Every other SAP field,
                    // including amounts and dates such as Debit or InvoiceDate, is carried as
                    // text.
                    invoicedtl.Columns.Add("SYCDATE", typeof(DateTime));
                    
                    // One DataRow is created per input item in list order. Duplicate items become
                    // duplicate rows, because nothing here filters them.
                    foreach(SAPInvoiceDetailMaster invoiceDetailMaster in invoiceDetailMasterList)
                    {
                        DataRow invoice = invoicedtl.NewRow();
                        // Cells are set by ordinal, so index 0 here is the first column added
                        // above. Inserting or removing a column means renumbering every later
                        // index in this block.
                        invoice[0] = invoiceDetailMaster.CustomerNumber;
                        invoice[1] = invoiceDetailMaster.CustomerName;
                        invoice[2] = invoiceDetailMaster.InvoiceNumber;
                        invoice[3] = invoiceDetailMaster.InvoiceDate;
                        invoice[4] = invoiceDetailMaster.Particulars;
                        invoice[5] = invoiceDetailMaster.Debit;
                        invoice[6] = invoiceDetailMaster.Credit;
                        invoice[7] = invoiceDetailMaster.NumberOfDays;
                        invoice[8] = invoiceDetailMaster.LRNumber;
                        invoice[9] = invoiceDetailMaster.LRDate;
                        invoice[10] = invoiceDetailMaster.Type;
                        invoice[11] = invoiceDetailMaster.BillAdd;
                        invoice[12] = invoiceDetailMaster.ShipAdd;
                        invoice[13] = invoiceDetailMaster.TransportMode;
                        invoice[14] = invoiceDetailMaster.VehicleNumber;
                        invoice[15] = invoiceDetailMaster.Transport;
                        invoice[16] = invoiceDetailMaster.PreparationDate;
                        invoice[17] = invoiceDetailMaster.PreparationTime;
                        invoice[18] = invoiceDetailMaster.EWayBill;
                        invoice[19] = invoiceDetailMaster.PONumber;
                        invoice[20] = invoiceDetailMaster.PODate;
                        invoice[21] = invoiceDetailMaster.WebRefNumber;
                        invoice[22] = invoiceDetailMaster.MaterialNumber;
                        invoice[23] = invoiceDetailMaster.MaterialDescription;
                        invoice[24] = invoiceDetailMaster.HSNCode;
                        invoice[25] = invoiceDetailMaster.TotalQuantity;
                        invoice[26] = invoiceDetailMaster.UnitPrice;
                        invoice[27] = invoiceDetailMaster.BasicValue;
                        invoice[28] = invoiceDetailMaster.Discount;
                        invoice[29] = invoiceDetailMaster.Insurance;
                        invoice[30] = invoiceDetailMaster.IGST;
                        invoice[31] = invoiceDetailMaster.CGST;
                        invoice[32] = invoiceDetailMaster.SGST;
                        // The same syncDate value is written to every row of the batch, so all
                        // lines from one call share one timestamp.
                        invoice[33] = syncDate;


                        invoicedtl.Rows.Add(invoice);
                    }
                   
                }
                // SqlDbType.Structured makes SqlClient send the DataTable as a table-valued
                // parameter. The parameter name must match the name used in the command text
                // below.
                SqlParameter invoicedtlParam = new SqlParameter("@INVOICEDTL", SqlDbType.Structured);
                // TypeName has to name a user-defined table type that exists on the server with a
                // compatible column layout.
                invoicedtlParam.TypeName = "[dbo].[INVOICEDTL]";
                invoicedtlParam.Value = invoicedtl;
                // The command text puts the procedure name first, followed by the parameter
                // reference. The string this call returns is not kept.
                work.ExecuteSqlForStringReturn("SYNC_INVOICEDTL_STG @INVOICEDTL", invoicedtlParam);
                // The return value is the constant "SUCCESS" whenever the procedure call completes
                // without throwing.
                return "SUCCESS";
            }
        }


        /// <summary>
        /// Upserts one DA record into SAP_DAINFO_STG. It inserts when no row matches the same
        /// customer, material and invoice numbers, and otherwise overwrites the matching row with
        /// the incoming values. It returns an empty string on both paths.
        /// </summary>
        public string insertDAInfo(SAP_DAInfoMaster SAPDAInfoMaster)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // The incoming object is mapped up front because both the insert and the update
                // branches use the same mapped entity.
                var daInfo= mapper.Map<SAP_DAINFO_STG>(SAPDAInfoMaster);
                // Check if already exists
                var existingRecord = work.Repository<SAP_DAINFO_STG>().GetAll().Where(m => m.CustomerNumber == SAPDAInfoMaster.CustomerNumber && m.MaterialNumber == SAPDAInfoMaster.MaterialNumber && m.InvoiceNumber == SAPDAInfoMaster.InvoiceNumber).FirstOrDefault();
                // The key is the combination of all three numbers. Two records that differ in any
                // one of them, for example the same invoice with a different material, are stored
                // as separate rows.
                if (existingRecord == null)
                {
                    // Insert only stages the entity. Nothing reaches the database until Save on
                    // the next line.
                    work.Repository<SAP_DAINFO_STG>().Insert(daInfo);
                    work.Save();
                }
                else {
                    // The update goes through a second, fresh UnitOfWork rather than the one that
                    // read existingRecord. The mapped object is therefore handled by a unit of
                    // work that has not loaded the existing row.
                    using (UnitOfWork work2 = new UnitOfWork())
                    {
                        // The mapped object carries no database key of its own, so the ID of the
                        // matched row is copied onto it. Update then targets that row, and every
                        // column takes the incoming values.
                        daInfo.ID = existingRecord.ID;
                        work2.Repository<SAP_DAINFO_STG>().Update(daInfo);
                        work2.Save();
                    }
                }
                // Callers get an empty string whether a row was inserted or updated, so the result
                // cannot tell the two cases apart.
                return "";
            }
        }
        // Merge infomation into final table

        public void mergeDAInfo(List<SAP_DAInfoMaster> SAPDAInfoMasterList)
        {
            // Sends a whole list of DA records to USP_SYNC_DAINFO as one table-valued parameter of
            // type [dbo].[DADTL]. The table has 68 positional columns, mixing strings, decimals, a
            // DateTime and an int ID.
            using (UnitOfWork work = new UnitOfWork())
            {
                // As in the invoice path, a null list leaves this table with no columns. It is
                // still passed to the procedure.
                DataTable daInfodtl = new DataTable();
                
                if (SAPDAInfoMasterList != null)
                {
                    // Column order here defines the ordinal positions used by the assignments in
                    // the loop, and it must match the server table type's column order.
                    daInfodtl.Columns.Add("CustomerNumber", typeof(System.String));
                    daInfodtl.Columns.Add("MaterialNumber", typeof(System.String));
                    daInfodtl.Columns.Add("PostingDate", typeof(System.String));
                    daInfodtl.Columns.Add("Plant", typeof(System.String));
                    daInfodtl.Columns.Add("DinNumber", typeof(System.String));
                    daInfodtl.Columns.Add("Region", typeof(System.String));
                    daInfodtl.Columns.Add("TranspotZone", typeof(System.String));
                    daInfodtl.Columns.Add("CustomerName", typeof(System.String));
                    daInfodtl.Columns.Add("OldMateriaNumber", typeof(System.String));
                    // Numeric quantities and prices are typed as decimal in this table, so the
                    // loop converts each source value before assigning it.
                    daInfodtl.Columns.Add("StandardPacking", typeof(decimal));
                    daInfodtl.Columns.Add("AllocQuantity", typeof(decimal));
                    daInfodtl.Columns.Add("SalesUnit", typeof(System.String));
                    daInfodtl.Columns.Add("DealerPrice", typeof(decimal));
                    daInfodtl.Columns.Add("TotalValue", typeof(decimal));
                    daInfodtl.Columns.Add("Cat1", typeof(System.String));
                    daInfodtl.Columns.Add("Cat2", typeof(System.String));
                    daInfodtl.Columns.Add("Cat3", typeof(System.String));
                    daInfodtl.Columns.Add("Cat4", typeof(System.String));
                    daInfodtl.Columns.Add("SoNumber1", typeof(System.String));
                    daInfodtl.Columns.Add("DeliveryNumber1", typeof(System.String));
                    daInfodtl.Columns.Add("AllocQtySO1", typeof(decimal));
                    daInfodtl.Columns.Add("AllocQtyDL1", typeof(decimal));
                    daInfodtl.Columns.Add("SoNumber2", typeof(System.String));
                    daInfodtl.Columns.Add("DeliveryNumber2", typeof(System.String));
                    daInfodtl.Columns.Add("AllocQtySO2", typeof(decimal));
                    daInfodtl.Columns.Add("AllocQtyDL2", typeof(decimal));
                    daInfodtl.Columns.Add("SoNumber3", typeof(System.String));
                    daInfodtl.Columns.Add("DeliveryNumber3", typeof(System.String));
                    daInfodtl.Columns.Add("AllocQtySO3", typeof(decimal));
                    daInfodtl.Columns.Add("AllocQtyDL3", typeof(decimal));
                    daInfodtl.Columns.Add("SoNumber4", typeof(System.String));
                    daInfodtl.Columns.Add("DeliveryNumber4", typeof(System.String));
                    daInfodtl.Columns.Add("AllocQtySO4", typeof(decimal));
                    daInfodtl.Columns.Add("AllocQtyDL4", typeof(decimal));
                    daInfodtl.Columns.Add("SoNumber5", typeof(System.String));
                    daInfodtl.Columns.Add("DeliveryNumber5", typeof(System.String));
                    daInfodtl.Columns.Add("AllocQtySO5", typeof(decimal));
                    daInfodtl.Columns.Add("AllocQtyDL5", typeof(decimal));
                    daInfodtl.Columns.Add("TotalSOQty", typeof(decimal));
                    daInfodtl.Columns.Add("PendingSOQty", typeof(decimal));
                    daInfodtl.Columns.Add("DinNetQty", typeof(decimal));
                    daInfodtl.Columns.Add("DinPendingQty", typeof(decimal));
                    daInfodtl.Columns.Add("OrderCanceled", typeof(System.String));
                    daInfodtl.Columns.Add("VendorNumber", typeof(System.String));
                    daInfodtl.Columns.Add("VendorName", typeof(System.String));
                    daInfodtl.Columns.Add("City", typeof(System.String));
                    daInfodtl.Columns.Add("DinStatus", typeof(System.String));
                    daInfodtl.Columns.Add("CustomerClassification", typeof(System.String));
                    daInfodtl.Columns.Add("InvoiceNumber", typeof(System.String));
                    daInfodtl.Columns.Add("ShippingAddress", typeof(System.String));
                    daInfodtl.Columns.Add("DinNumber1", typeof(System.String));
                    daInfodtl.Columns.Add("DinQuantity1", typeof(decimal));
                    daInfodtl.Columns.Add("DinNumber2", typeof(System.String));
                    daInfodtl.Columns.Add("DinQuantity2", typeof(decimal));
                    daInfodtl.Columns.Add("DinNumber3", typeof(System.String));
                    daInfodtl.Columns.Add("DinQuantity3", typeof(decimal));
                    daInfodtl.Columns.Add("DinNumber4", typeof(System.String));
                    daInfodtl.Columns.Add("DinQuantity4", typeof(decimal));
                    daInfodtl.Columns.Add("DinNumber5", typeof(System.String));
                    daInfodtl.Columns.Add("DinQuantity5", typeof(decimal));
                    // This name has a trailing space, as does SchemePercentage. Names do not
                    // decide the match with the server type, because structured parameters are
                    // matched by position.
                    daInfodtl.Columns.Add("ConditionValue1 ", typeof(decimal));
                    daInfodtl.Columns.Add("ConditionValue2", typeof(decimal));
                    daInfodtl.Columns.Add("SchemeNumber", typeof(System.String));
                    daInfodtl.Columns.Add("SchemePercentage ", typeof(decimal));
                    daInfodtl.Columns.Add("SchemeRupees", typeof(decimal));
                    daInfodtl.Columns.Add("SyncDate", typeof(DateTime));
                    daInfodtl.Columns.Add("Remarks", typeof(System.String));
                    // ID is the last column, at position 67. It is filled from the incoming
                    // object's own ID value.
                    daInfodtl.Columns.Add("ID", typeof(int));

                    // Each input record becomes one row. The ordinals 0 to 67 below follow the Add
                    // order above exactly.
                    foreach (SAP_DAInfoMaster sAP_DAInfoMaster in SAPDAInfoMasterList)
                    {
                        DataRow dailInfo = daInfodtl.NewRow();
                        dailInfo[0] = sAP_DAInfoMaster.CustomerNumber;
                        dailInfo[1] = sAP_DAInfoMaster.MaterialNumber;
                        dailInfo[2] = sAP_DAInfoMaster.PostingDate;
                        dailInfo[3] = sAP_DAInfoMaster.Plant;
                        dailInfo[4] = sAP_DAInfoMaster.DinNumber;
                        dailInfo[5] = sAP_DAInfoMaster.Region;
                        dailInfo[6] = sAP_DAInfoMaster.TranspotZone;
                        dailInfo[7] = sAP_DAInfoMaster.CustomerName;
                        dailInfo[8] = sAP_DAInfoMaster.OldMateriaNumber;
                        // Convert.ToDecimal turns a null source into 0, not into a database null.
                        // A missing StandardPacking is therefore stored as 0, while a text value
                        // such as "12.5" becomes 12.5m under the current culture's number format.
                        dailInfo[9] = Convert.ToDecimal(sAP_DAInfoMaster.StandardPacking);
                        dailInfo[10] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQuantity);
                        dailInfo[11] = sAP_DAInfoMaster.SalesUnit;
                        dailInfo[12] = Convert.ToDecimal(sAP_DAInfoMaster.DealerPrice);
                        dailInfo[13] = Convert.ToDecimal(sAP_DAInfoMaster.TotalValue);
                        dailInfo[14] = sAP_DAInfoMaster.Cat1;
                        dailInfo[15] = sAP_DAInfoMaster.Cat2;
                        dailInfo[16] = sAP_DAInfoMaster.Cat3;
                        dailInfo[17] = sAP_DAInfoMaster.Cat4;
                        dailInfo[18] = sAP_DAInfoMaster.SoNumber1;
                        dailInfo[19] = sAP_DAInfoMaster.DeliveryNumber1;
                        dailInfo[20] = Convert.ToDouble(sAP_DAInfoMaster.AllocQtySO1);
                        dailInfo[21] = Convert.ToDouble(sAP_DAInfoMaster.AllocQtyDL1);
                        dailInfo[22] = sAP_DAInfoMaster.SoNumber2;
                        dailInfo[23] = sAP_DAInfoMaster.DeliveryNumber2;
                        dailInfo[24] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtySO2);
                        dailInfo[25] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtyDL2);
                        dailInfo[26] = sAP_DAInfoMaster.SoNumber3;
                        dailInfo[27] = sAP_DAInfoMaster.DeliveryNumber3;
                        dailInfo[28] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtySO3);
                        dailInfo[29] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtyDL3);
                        dailInfo[30] = sAP_DAInfoMaster.SoNumber4;
                        dailInfo[31] = sAP_DAInfoMaster.DeliveryNumber4;
                        dailInfo[32] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtySO4);
                        dailInfo[33] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtyDL4);
                        dailInfo[34] = sAP_DAInfoMaster.SoNumber5;
                        dailInfo[35] = sAP_DAInfoMaster.DeliveryNumber5;
                        dailInfo[36] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtySO5);
                        dailInfo[37] = Convert.ToDecimal(sAP_DAInfoMaster.AllocQtyDL5);
                        dailInfo[38] = Convert.ToDecimal(sAP_DAInfoMaster.TotalSOQty);
                        dailInfo[39] = Convert.ToDecimal(sAP_DAInfoMaster.PendingSOQty);
                        dailInfo[40] = Convert.ToDecimal(sAP_DAInfoMaster.DinNetQty);
                        dailInfo[41] = Convert.ToDecimal(sAP_DAInfoMaster.DinPendingQty);
                        dailInfo[42] = sAP_DAInfoMaster.OrderCanceled;
                        dailInfo[43] = sAP_DAInfoMaster.VendorNumber;
                        dailInfo[44] = sAP_DAInfoMaster.VendorName;
                        dailInfo[45] = sAP_DAInfoMaster.City;
                        dailInfo[46] = sAP_DAInfoMaster.DinStatus;
                        dailInfo[47] = sAP_DAInfoMaster.CustomerClassification;
                        dailInfo[48] = sAP_DAInfoMaster.InvoiceNumber;
                        dailInfo[49] = sAP_DAInfoMaster.ShippingAddress;
                        dailInfo[50] = sAP_DAInfoMaster.DinNumber1;
                        dailInfo[51] = Convert.ToDecimal(sAP_DAInfoMaster.DinQuantity1);
                        dailInfo[52] = sAP_DAInfoMaster.DinNumber2;
                        dailInfo[53] = Convert.ToDecimal(sAP_DAInfoMaster.DinQuantity2);
                        dailInfo[54] = sAP_DAInfoMaster.DinNumber3;
                        dailInfo[55] = Convert.ToDecimal(sAP_DAInfoMaster.DinQuantity3);
                        dailInfo[56] = sAP_DAInfoMaster.DinNumber4;
                        dailInfo[57] = Convert.ToDecimal(sAP_DAInfoMaster.DinQuantity4);
                        dailInfo[58] = sAP_DAInfoMaster.DinNumber5;
                        dailInfo[59] = Convert.ToDecimal(sAP_DAInfoMaster.DinQuantity5);
                        dailInfo[60] = Convert.ToDecimal(sAP_DAInfoMaster.ConditionValue1);
                        dailInfo[61] = Convert.ToDecimal(sAP_DAInfoMaster.ConditionValue2);
                        dailInfo[62] = sAP_DAInfoMaster.SchemeNumber;
                        dailInfo[63] = Convert.ToDecimal(sAP_DAInfoMaster.SchemePercentage);
                        dailInfo[64] = Convert.ToDecimal(sAP_DAInfoMaster.SchemeRupees);
                        // Convert.ToDateTime turns a null source into DateTime.MinValue, so a
                        // record without a sync date reaches the procedure with that minimum date
                        // rather than a null.
                        dailInfo[65] = Convert.ToDateTime(sAP_DAInfoMaster.SyncDate);
                        dailInfo[66] = sAP_DAInfoMaster.Remarks;
                        // The incoming ID travels with each row, which lets the procedure see
                        // which staged record a row came from.
                        dailInfo[67] = sAP_DAInfoMaster.ID;


                        daInfodtl.Rows.Add(dailInfo);
                    }

                }
                // The parameter name @DADTL must match the name in the command text, and TypeName
                // must match the server's table type.
                SqlParameter daInfodtlParam = new SqlParameter("@DADTL", SqlDbType.Structured);
                daInfodtlParam.TypeName = "[dbo].[DADTL]";
                daInfodtlParam.Value = daInfodtl;
                try
                {
                    // All records are handed over in one call, so the database does the merge for
                    // the whole batch at once.
                    work.ExecuteSqlForStringReturn("USP_SYNC_DAINFO @DADTL", daInfodtlParam);
                }
                catch (Exception ex) { 
                
                }               
            }

        }
        /// <summary>
        /// Returns the staged DA record that matches all three numbers, mapped to SAP_DAInfoMaster.
        /// The parameter order is material, customer, invoice, which differs from the order of the
        /// filter, so callers must pass the material number first.
        /// </summary>
        public SAP_DAInfoMaster getDAInfoByParameter(string MaterialNumber, string CustomerNumber, string InvoiceNumber)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // FirstOrDefault runs the query inside the using block. If several rows match,
                // only one is returned, and which one depends on the database's row order because
                // no ordering is applied.
                var daInfo = work.Repository<SAP_DAINFO_STG>().GetAll().Where(m => m.CustomerNumber == CustomerNumber && m.MaterialNumber == MaterialNumber && m.InvoiceNumber == InvoiceNumber).FirstOrDefault();               
                return mapper.Map<SAP_DAInfoMaster>(daInfo);
            }
        }

        /// <summary>
        /// Maps one error record to SAP_ERROR and saves it right away in its own unit of work. Each
        /// call writes exactly one row.
        /// </summary>
        public void insertSAPError(SAP_ErrorMaster model)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                var sapError = mapper.Map<SAP_ERROR>(model);
                work.Repository<SAP_ERROR>().Insert(sapError);
                work.Save();
            }
        }
        
        /// <summary>
        /// Builds the same 34-column invoice table as insertInvoice, with syncDate on every row,
        /// but sends it to SYNC_INVOICEDTL_STG_OLD. The two methods differ only in the procedure
        /// name.
        /// </summary>
        public string oldinsertInvoice(List<SAPInvoiceDetailMaster> invoiceDetailMasterList, DateTime syncDate)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                DataTable invoicedtl = new DataTable();
                var outputStatus = new SqlParameter("@MSG", SqlDbType.VarChar, 30);
                outputStatus.Direction = ParameterDirection.Output;
                if (invoiceDetailMasterList != null)
                {
                    invoicedtl.Columns.Add("CustomerNumber", typeof(System.String));
                    invoicedtl.Columns.Add("CustomerName", typeof(System.String));
                    invoicedtl.Columns.Add("InvoiceNumber", typeof(System.String));
                    invoicedtl.Columns.Add("InvoiceDate", typeof(System.String));
                    invoicedtl.Columns.Add("Particulars", typeof(System.String));
                    invoicedtl.Columns.Add("Debit", typeof(System.String));
                    invoicedtl.Columns.Add("Credit", typeof(System.String));
                    invoicedtl.Columns.Add("NumberOfDays", typeof(System.String));
                    invoicedtl.Columns.Add("LRNumber", typeof(System.String));
                    invoicedtl.Columns.Add("LRDate", typeof(System.String));
                    invoicedtl.Columns.Add("Type", typeof(System.String));
                    invoicedtl.Columns.Add("BillAdd", typeof(System.String));
                    invoicedtl.Columns.Add("ShipAdd", typeof(System.String));
                    invoicedtl.Columns.Add("TransportMode", typeof(System.String));
                    invoicedtl.Columns.Add("VehicleNumber", typeof(System.String));
                    invoicedtl.Columns.Add("Transport", typeof(System.String));
                    invoicedtl.Columns.Add("PreparationDate", typeof(System.String));
                    invoicedtl.Columns.Add("PreparationTime", typeof(System.String));
                    invoicedtl.Columns.Add("EWayBill", typeof(System.String));
                    invoicedtl.Columns.Add("PONumber", typeof(System.String));
                    invoicedtl.Columns.Add("PODate", typeof(System.String));
                    invoicedtl.Columns.Add("WebRefNumber", typeof(System.String));
                    invoicedtl.Columns.Add("MaterialNumber", typeof(System.String));
                    invoicedtl.Columns.Add("MaterialDescription", typeof(System.String));
                    invoicedtl.Columns.Add("HSNCode", typeof(System.String));
                    invoicedtl.Columns.Add("TotalQuantity", typeof(System.String));
                    invoicedtl.Columns.Add("UnitPrice", typeof(System.String));
                    invoicedtl.Columns.Add("BasicValue", typeof(System.String));
                    invoicedtl.Columns.Add("Discount", typeof(System.String));
                    invoicedtl.Columns.Add("Insurance", typeof(System.String));
                    invoicedtl.Columns.Add("IGST", typeof(System.String));
                    invoicedtl.Columns.Add("CGST", typeof(System.String));
                    invoicedtl.Columns.Add("SGST", typeof(System.String));
                    invoicedtl.Columns.Add("SYCDATE", typeof(DateTime));

                    foreach (SAPInvoiceDetailMaster invoiceDetailMaster in invoiceDetailMasterList)
                    {
                        DataRow invoice = invoicedtl.NewRow();
                        invoice[0] = invoiceDetailMaster.CustomerNumber;
                        invoice[1] = invoiceDetailMaster.CustomerName;
                        invoice[2] = invoiceDetailMaster.InvoiceNumber;
                        invoice[3] = invoiceDetailMaster.InvoiceDate;
                        invoice[4] = invoiceDetailMaster.Particulars;
                        invoice[5] = invoiceDetailMaster.Debit;
                        invoice[6] = invoiceDetailMaster.Credit;
                        invoice[7] = invoiceDetailMaster.NumberOfDays;
                        invoice[8] = invoiceDetailMaster.LRNumber;
                        invoice[9] = invoiceDetailMaster.LRDate;
                        invoice[10] = invoiceDetailMaster.Type;
                        invoice[11] = invoiceDetailMaster.BillAdd;
                        invoice[12] = invoiceDetailMaster.ShipAdd;
                        invoice[13] = invoiceDetailMaster.TransportMode;
                        invoice[14] = invoiceDetailMaster.VehicleNumber;
                        invoice[15] = invoiceDetailMaster.Transport;
                        invoice[16] = invoiceDetailMaster.PreparationDate;
                        invoice[17] = invoiceDetailMaster.PreparationTime;
                        invoice[18] = invoiceDetailMaster.EWayBill;
                        invoice[19] = invoiceDetailMaster.PONumber;
                        invoice[20] = invoiceDetailMaster.PODate;
                        invoice[21] = invoiceDetailMaster.WebRefNumber;
                        invoice[22] = invoiceDetailMaster.MaterialNumber;
                        invoice[23] = invoiceDetailMaster.MaterialDescription;
                        invoice[24] = invoiceDetailMaster.HSNCode;
                        invoice[25] = invoiceDetailMaster.TotalQuantity;
                        invoice[26] = invoiceDetailMaster.UnitPrice;
                        invoice[27] = invoiceDetailMaster.BasicValue;
                        invoice[28] = invoiceDetailMaster.Discount;
                        invoice[29] = invoiceDetailMaster.Insurance;
                        invoice[30] = invoiceDetailMaster.IGST;
                        invoice[31] = invoiceDetailMaster.CGST;
                        invoice[32] = invoiceDetailMaster.SGST;
                        invoice[33] = syncDate;


                        invoicedtl.Rows.Add(invoice);
                    }

                }
                SqlParameter invoicedtlParam = new SqlParameter("@INVOICEDTL", SqlDbType.Structured);
                invoicedtlParam.TypeName = "[dbo].[INVOICEDTL]";
                invoicedtlParam.Value = invoicedtl;
                // This uses the same [dbo].[INVOICEDTL] table type as insertInvoice, so both
                // procedures receive an identical row shape.
                work.ExecuteSqlForStringReturn("SYNC_INVOICEDTL_STG_OLD @INVOICEDTL", invoicedtlParam);
                return "SUCCESS";
            }
        }

        /// <summary>
        /// Finds one account-statement staging row by customer number and document number, and maps
        /// it to AccountStatementMaster.
        /// </summary>
        public AccountStatementMaster getAccInfoByParameter(string CustomerNumber, string AccountDocNo)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // The match is an exact equality on both values. With more than one matching row,
                // an unspecified one is returned, because the query has no ordering.
                var daInfo = work.Repository<ACCOUNT_STATEMENT_STG>().GetAll().Where(m => m.CUSTOMERNUMBER == CustomerNumber && m.DOCUMENTNO == AccountDocNo).FirstOrDefault();
                return mapper.Map<AccountStatementMaster>(daInfo);
            }
        }
        /// <summary>
        /// Returns the latest SYNCDATE across all account-statement staging rows. It reads that
        /// value with an aggregate query instead of loading rows.
        /// </summary>
        public DateTime? getAccountStatementSyncDate()
        {
            using (UnitOfWork work = new UnitOfWork())
            {              
                // Max is evaluated inside the using block, so the query runs before the unit of
                // work is disposed.
                return work.Repository<ACCOUNT_STATEMENT_STG>().GetAll().Max(m => m.SYNCDATE); 
            }
        }
        /// <summary>
        /// Sends invoice lines to SYNC_INVOICEDTL_STG like insertInvoice, but with a 35th
        /// BILLINGTYPE column. Each row takes its sync date from its own item instead of from a
        /// shared argument.
        /// </summary>
        public void mergeInvoice(List<SAPInvoiceDetailMaster> InvoiceDetailMaster)
        {

            using (var _ctx = new DraledexEntities())
            {
                using (UnitOfWork work = new UnitOfWork())
                {

                    // As in the other bulk paths, a null list leaves the table with no columns,
                    // and it is still sent.
                    DataTable invoicedtl = new DataTable();
                    if (InvoiceDetailMaster != null)
                    {
                        invoicedtl.Columns.Add("CustomerNumber", typeof(System.String));
                        invoicedtl.Columns.Add("CustomerName", typeof(System.String));
                        invoicedtl.Columns.Add("InvoiceNumber", typeof(System.String));
                        invoicedtl.Columns.Add("InvoiceDate", typeof(System.String));
                        invoicedtl.Columns.Add("Particulars", typeof(System.String));
                        invoicedtl.Columns.Add("Debit", typeof(System.String));
                        invoicedtl.Columns.Add("Credit", typeof(System.String));
                        invoicedtl.Columns.Add("NumberOfDays", typeof(System.String));
                        invoicedtl.Columns.Add("LRNumber", typeof(System.String));
                        invoicedtl.Columns.Add("LRDate", typeof(System.String));
                        invoicedtl.Columns.Add("Type", typeof(System.String));
                        invoicedtl.Columns.Add("BillAdd", typeof(System.String));
                        invoicedtl.Columns.Add("ShipAdd", typeof(System.String));
                        invoicedtl.Columns.Add("TransportMode", typeof(System.String));
                        invoicedtl.Columns.Add("VehicleNumber", typeof(System.String));
                        invoicedtl.Columns.Add("Transport", typeof(System.String));
                        invoicedtl.Columns.Add("PreparationDate", typeof(System.String));
                        invoicedtl.Columns.Add("PreparationTime", typeof(System.String));
                        invoicedtl.Columns.Add("EWayBill", typeof(System.String));
                        invoicedtl.Columns.Add("PONumber", typeof(System.String));
                        invoicedtl.Columns.Add("PODate", typeof(System.String));
                        invoicedtl.Columns.Add("WebRefNumber", typeof(System.String));
                        invoicedtl.Columns.Add("MaterialNumber", typeof(System.String));
                        invoicedtl.Columns.Add("MaterialDescription", typeof(System.String));
                        invoicedtl.Columns.Add("HSNCode", typeof(System.String));
                        invoicedtl.Columns.Add("TotalQuantity", typeof(System.String));
                        invoicedtl.Columns.Add("UnitPrice", typeof(System.String));
                        invoicedtl.Columns.Add("BasicValue", typeof(System.String));
                        invoicedtl.Columns.Add("Discount", typeof(System.String));
                        invoicedtl.Columns.Add("Insurance", typeof(System.String));
                        invoicedtl.Columns.Add("IGST", typeof(System.String));
                        invoicedtl.Columns.Add("CGST", typeof(System.String));
                        invoicedtl.Columns.Add("SGST", typeof(System.String));
                        invoicedtl.Columns.Add("SYCDATE", typeof(DateTime));
                        // This extra column is at position 34 and is filled from each item's
                        // BILLINGTYPE. The column order must match the [dbo].[INVOICEDTL] type
                        // that the server uses for this call.
                        invoicedtl.Columns.Add("BILLINGTYPE", typeof(System.String));


                        foreach (SAPInvoiceDetailMaster invoiceDetailMaster in InvoiceDetailMaster)
                        {
                            DataRow invoice = invoicedtl.NewRow();
                            invoice[0] = invoiceDetailMaster.CustomerNumber;
                            invoice[1] = invoiceDetailMaster.CustomerName;
                            invoice[2] = invoiceDetailMaster.InvoiceNumber;
                            invoice[3] = invoiceDetailMaster.InvoiceDate;
                            invoice[4] = invoiceDetailMaster.Particulars;
                            invoice[5] = invoiceDetailMaster.Debit;
                            invoice[6] = invoiceDetailMaster.Credit;
                            invoice[7] = invoiceDetailMaster.NumberOfDays;
                            invoice[8] = invoiceDetailMaster.LRNumber;
                            invoice[9] = invoiceDetailMaster.LRDate;
                            invoice[10] = invoiceDetailMaster.Type;
                            invoice[11] = invoiceDetailMaster.BillAdd;
                            invoice[12] = invoiceDetailMaster.ShipAdd;
                            invoice[13] = invoiceDetailMaster.TransportMode;
                            invoice[14] = invoiceDetailMaster.VehicleNumber;
                            invoice[15] = invoiceDetailMaster.Transport;
                            invoice[16] = invoiceDetailMaster.PreparationDate;
                            invoice[17] = invoiceDetailMaster.PreparationTime;
                            invoice[18] = invoiceDetailMaster.EWayBill;
                            invoice[19] = invoiceDetailMaster.PONumber;
                            invoice[20] = invoiceDetailMaster.PODate;
                            invoice[21] = invoiceDetailMaster.WebRefNumber;
                            invoice[22] = invoiceDetailMaster.MaterialNumber;
                            invoice[23] = invoiceDetailMaster.MaterialDescription;
                            invoice[24] = invoiceDetailMaster.HSNCode;
                            invoice[25] = invoiceDetailMaster.TotalQuantity;
                            invoice[26] = invoiceDetailMaster.UnitPrice;
                            invoice[27] = invoiceDetailMaster.BasicValue;
                            invoice[28] = invoiceDetailMaster.Discount;
                            invoice[29] = invoiceDetailMaster.Insurance;
                            invoice[30] = invoiceDetailMaster.IGST;
                            invoice[31] = invoiceDetailMaster.CGST;
                            invoice[32] = invoiceDetailMaster.SGST;
                            // Each row carries its own item's SYCDATE, so rows in one batch can
                            // have different sync dates.
                            invoice[33] = invoiceDetailMaster.SYCDATE;
                            invoice[34] = invoiceDetailMaster.BILLINGTYPE;


                            invoicedtl.Rows.Add(invoice);
                        }

                    }

                    var outputStatus = new SqlParameter("@MSG", SqlDbType.VarChar, 30);
                    outputStatus.Direction = ParameterDirection.Output;
                    SqlParameter invoiceMasterParam = new SqlParameter("@INVOICEDTL", SqlDbType.Structured);
                    invoiceMasterParam.TypeName = "[dbo].[INVOICEDTL]";
                    invoiceMasterParam.Value = invoicedtl;
                    // The batch is passed as one structured parameter, and the procedure's string
                    // result is not kept.
                    work.ExecuteSqlForStringReturn("SYNC_INVOICEDTL_STG @INVOICEDTL", invoiceMasterParam);

                }
            }
        }

        /// <summary>
        /// Maps one account-statement record and inserts it directly. Unlike insertDAInfo, there is
        /// no lookup for an existing row, so calling it twice with the same data stages two rows.
        /// </summary>
        public void InsertAccountInfo(AccountStatementMaster account)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                var accountInfo = mapper.Map<ACCOUNT_STATEMENT_STG>(account);
                work.Repository<ACCOUNT_STATEMENT_STG>().Insert(accountInfo);
                work.Save();
            }
        }

        /// <summary>
        /// Sends a list of account-statement records to USP_SYNC_ACCOUNTINFO as one
        /// [dbo].[ACCOUNTDTL] table-valued parameter. Nullable dates and amounts are written as
        /// database nulls instead of defaults.
        /// </summary>
        public void mergeAccountStatementInfo(List<AccountStatementMaster> SAPAccInfoMasterList)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                DataTable accountdtl = new DataTable();
                // A null list leaves the table without columns, and the parameter is still built
                // and sent after this block.
                if (SAPAccInfoMasterList != null)
                {
                    // The 22 columns are typed as int, DateTime, string and decimal. Cells are
                    // filled by ordinal in this same order.
                    accountdtl.Columns.Add("SNO", typeof(int));
                    accountdtl.Columns.Add("POSTINGDATE", typeof(DateTime));
                    accountdtl.Columns.Add("DOCUMENTNO", typeof(string));
                    accountdtl.Columns.Add("CUSTOMERNUMBER", typeof(string));
                    accountdtl.Columns.Add("DOCUMENTDATE", typeof(DateTime));
                    accountdtl.Columns.Add("DOCUMENTTYPE", typeof(string));
                    accountdtl.Columns.Add("ITEMTEXT", typeof(string));
                    accountdtl.Columns.Add("AMOUNT", typeof(decimal));
                    accountdtl.Columns.Add("CURRENCY", typeof(string));
                    accountdtl.Columns.Add("DEBITCREDIT_INDICATOR", typeof(string));
                    accountdtl.Columns.Add("DEBITCREDIT_INDICATOR_CRDR", typeof(string));
                    accountdtl.Columns.Add("REFDOCUMENTNO", typeof(string));
                    accountdtl.Columns.Add("INVOICENO", typeof(string));
                    accountdtl.Columns.Add("DEBITAMOUNT", typeof(decimal));
                    accountdtl.Columns.Add("CREDITAMOUNT", typeof(decimal));
                    accountdtl.Columns.Add("BALANCEAMOUNT", typeof(decimal));
                    accountdtl.Columns.Add("CREATEDDATE", typeof(DateTime));
                    accountdtl.Columns.Add("CREATEDBY", typeof(string));
                    accountdtl.Columns.Add("MODIFIEDDATE", typeof(DateTime));
                    accountdtl.Columns.Add("MODIFIEDBY", typeof(string));
                    accountdtl.Columns.Add("SYNCDATE", typeof(DateTime));
                    accountdtl.Columns.Add("NODAYS", typeof(int));
                    // One row is added per record in list order. Duplicates are passed through
                    // unchanged.
                    foreach (AccountStatementMaster account in SAPAccInfoMasterList)
                    {
                        DataRow acount = accountdtl.NewRow();
                        acount[0] = account.SNO;
                        // Both branches are cast to object because DBNull and a nullable DateTime
                        // have no common type for the conditional operator. A missing POSTINGDATE
                        // is stored as DBNull.Value, while a date such as 2020-01-31 is stored as
                        // that DateTime.
                        acount[1] = account.POSTINGDATE == null ? DBNull.Value : (object)account.POSTINGDATE;
                        acount[2] = account.DOCUMENTNO;
                        acount[3] = account.CUSTOMERNUMBER;
                        acount[4] = account.DOCUMENTDATE == null ? DBNull.Value : (object)account.DOCUMENTDATE;
                        acount[5] = account.DOCUMENTTYPE;
                        acount[6] = account.ITEMTEXT;
                        acount[7] = account.AMOUNT == null ? DBNull.Value : (object)account.AMOUNT;
                        acount[8] = account.CURRENCY;
                        acount[9] = account.DEBITCREDIT_INDICATOR;
                        acount[10] = account.DEBITCREDIT_INDICATOR_CRDR;
                        acount[11] = account.REFDOCUMENTNO;
                        acount[12] = account.INVOICENO;
                        acount[13] = account.DEBITAMOUNT == null ? DBNull.Value : (object)account.DEBITAMOUNT;
                        acount[14] = account.CREDITAMOUNT == null ? DBNull.Value : (object)account.CREDITAMOUNT;
                        acount[15] = account.BALANCEAMOUNT == null ? DBNull.Value : (object)account.BALANCEAMOUNT;
                        acount[16] = account.CREATEDDATE == null ? DBNull.Value : (object)account.CREATEDDATE;
                        acount[17] = account.CREATEDBY;
                        acount[18] = account.MODIFIEDDATE == null ? DBNull.Value : (object)account.MODIFIEDDATE;
                        acount[19] = account.MODIFIEDBY;
                        // SYNCDATE and NODAYS are assigned without the DBNull check that the
                        // nullable dates and amounts above receive.
                        acount[20] = account.SYNCDATE;
                        acount[21] = account.NODAYS;

                        accountdtl.Rows.Add(acount);
                    }

                }
                SqlParameter accountdtlParam = new SqlParameter("@ACCOUNTDTL", SqlDbType.Structured);
                accountdtlParam.TypeName = "[dbo].[ACCOUNTDTL]";
                accountdtlParam.Value = accountdtl;

                try
                {
                    work.ExecuteSqlForStringReturn("USP_SYNC_ACCOUNTINFO @ACCOUNTDTL", accountdtlParam);
                }
                catch (Exception ex)
                {

                }
            }

        }

        /// <summary>
        /// Sends a list of outstanding-balance records to USP_SYNC_ACCOUNTOUTSTANDING as one
        /// [dbo].[OUTSTANDINGDTL] parameter, together with a separate customer number.
        /// </summary>
        public void InsertAccountOutstandingInfo(List<AccountOutstandingMaster> AccountOutstandingList)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                DataTable outstandingdtl = new DataTable();
                // Unlike the other bulk paths, the table, the parameter and the procedure call all
                // sit inside this check. A null list therefore results in no database call at all.
                if (AccountOutstandingList != null)
                {
                    // The 16 columns here fix the ordinals used below and must follow the column
                    // order of the server table type.
                    outstandingdtl.Columns.Add("ID", typeof(int));
                    outstandingdtl.Columns.Add("CUSTOMERNUMBER", typeof(string));
                    outstandingdtl.Columns.Add("ACCOUNTDOCNO", typeof(string));
                    outstandingdtl.Columns.Add("POSTINGDATE", typeof(DateTime));
                    outstandingdtl.Columns.Add("DOCUMENTDATE", typeof(DateTime));
                    outstandingdtl.Columns.Add("BILLNO", typeof(string));
                    outstandingdtl.Columns.Add("DOCUMENTTYPE", typeof(string));
                    outstandingdtl.Columns.Add("ITEMTEXT", typeof(string));
                    outstandingdtl.Columns.Add("CURRENCY", typeof(string));
                    outstandingdtl.Columns.Add("INDICATOR", typeof(string));
                    outstandingdtl.Columns.Add("REFERENCEDOCUMENTNO", typeof(string));
                    outstandingdtl.Columns.Add("BILLDATE", typeof(DateTime));
                    outstandingdtl.Columns.Add("AMOUNT", typeof(decimal));
                    outstandingdtl.Columns.Add("NODAYS", typeof(int));
                    outstandingdtl.Columns.Add("BILLAMOUNT", typeof(decimal));
                    outstandingdtl.Columns.Add("SYNCDATE", typeof(DateTime));

                    foreach (AccountOutstandingMaster account in AccountOutstandingList)
                    {
                        DataRow acount = outstandingdtl.NewRow();
                        acount[0] = account.ID;
                        acount[1] = account.CUSTOMERNUMBER;
                        acount[2] = account.ACCOUNTDOCNO;
                        acount[3] = account.POSTINGDATE == null ? DBNull.Value : (object)account.POSTINGDATE;
                        acount[4] = account.DOCUMENTDATE == null ? DBNull.Value : (object)account.DOCUMENTDATE;
                        acount[5] = account.BILLNO;
                        acount[6] = account.DOCUMENTTYPE;
                        acount[7] = account.ITEMTEXT;
                        acount[8] = account.CURRENCY;
                        acount[9] = account.INDICATOR;
                        acount[10] = account.REFERENCEDOCUMENTNO;
                        acount[11] = account.BILLDATE == null ? DBNull.Value : (object)account.BILLDATE;
                        acount[12] = account.AMOUNT == null ? DBNull.Value : (object)account.AMOUNT;
                        // NODAYS is nullable in this model, so a missing value becomes
                        // DBNull.Value, just as BILLDATE, AMOUNT and BILLAMOUNT do.
                        acount[13] = account.NODAYS == null ? DBNull.Value : (object)account.NODAYS;
                        acount[14] = account.BILLAMOUNT == null ? DBNull.Value : (object)account.BILLAMOUNT;
                        acount[15] = account.SYNCDATE;

                        outstandingdtl.Rows.Add(acount);
                    }

                    // The parameter is built only after every row has been added, so the procedure
                    // receives the full batch in one call.
                    SqlParameter outstandingdtlParam = new SqlParameter("@OUTSTANDINGDTL", SqlDbType.Structured);
                    outstandingdtlParam.TypeName = "[dbo].[OUTSTANDINGDTL]";
                    outstandingdtlParam.Value = outstandingdtl;
                    try
                    {
                        // @CUSTOMERNO is taken from the first list entry only. If the list mixes
                        // customers, all their rows still travel in the table, but the separate
                        // parameter names just the first customer.
                        work.ExecuteSqlForStringReturn("USP_SYNC_ACCOUNTOUTSTANDING @OUTSTANDINGDTL,@CUSTOMERNO", outstandingdtlParam,new SqlParameter("@CUSTOMERNO", AccountOutstandingList[0].CUSTOMERNUMBER));
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Runs USP_GETLATESTINVOICEBYDEALERID for one dealer and materializes the result rows as
        /// Invoice_HDRMaster objects.
        /// </summary>
        public List<Invoice_HDRMaster> GetAllInvoiceByDealerId(int dealerId)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // ToList forces the procedure to run and all rows to be read before the unit of
                // work is disposed at the end of the using block.
                return work.Repository<Invoice_HDRMaster>().GetEntityByExecuteSql("USP_GETLATESTINVOICEBYDEALERID @DEALERID",
                        new SqlParameter("@DEALERID", dealerId)).ToList();
            }
        }

        /// <summary>
        /// Returns the DA staging record with the most recent SyncDate, mapped to SAP_DAInfoMaster.
        /// </summary>
        public SAP_DAInfoMaster GetLastDAInfoDetail()
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // This blank entity is the value that gets mapped only when the repository returns
                // no queryable set.
                SAP_DAINFO_STG daInfo = new SAP_DAINFO_STG();
                if (work.Repository<SAP_DAINFO_STG>().GetAll() != null)
                {
                    // Sorting by SyncDate descending and taking the first element picks the latest
                    // sync. Ties are broken in whatever order the database returns them.
                    daInfo = work.Repository<SAP_DAINFO_STG>().GetAll().OrderByDescending(m => m.SyncDate).FirstOrDefault();
                }
                // The non-generic Map overload is given the source and destination types
                // explicitly, and the result is cast back to the business type.
                return (SAP_DAInfoMaster)mapper.Map(daInfo, typeof(SAP_DAINFO_STG), typeof(SAP_DAInfoMaster));
            }
        }

        /// <summary>
        /// Returns the invoice header with the latest INVOICEDATE. When the table is empty it
        /// returns a new, empty Invoice_HDRMaster rather than null.
        /// </summary>
        public Invoice_HDRMaster GetLastInvoiceDetail()
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                INVOICE_HDR invoiceDetail = new INVOICE_HDR();
                // This query is used only to count rows. The ordered query below builds a fresh
                // set from the repository.
                var list = work.Repository<INVOICE_HDR>().GetAll();
                Invoice_HDRMaster invHDRMaster = new Invoice_HDRMaster();
                // A count of zero skips both the lookup and the mapping, so an empty table yields
                // the default object created above.
                if (list.Count() > 0) {
                    // Ordering by INVOICEDATE descending picks the newest invoice date. Several
                    // invoices on the same date can come back in any order.
                    invoiceDetail = work.Repository<INVOICE_HDR>().GetAll().OrderByDescending(m => m.INVOICEDATE).FirstOrDefault();
                    
                    // This generic Map call names both types, mapping the entity to the business
                    // object.
                    invHDRMaster = mapper.Map<INVOICE_HDR, Invoice_HDRMaster>(invoiceDetail);
                }
                    return invHDRMaster;
            }
        }

        /// <summary>
        ///  Old invoice
        /// </summary>
        /// <returns></returns>
        public Invoice_HDRMaster oldGetLastInvoiceDetail()
        {
            // Returns the INVOICE_HDR_OLd row with the highest INVOICE_ID, mapped to
            // Invoice_HDRMaster. It returns an empty Invoice_HDRMaster when that table has no
            // rows.
            using (UnitOfWork work = new UnitOfWork())
            {
                INVOICE_HDR_OLd invoiceDetail = new INVOICE_HDR_OLd();
                var list = work.Repository<INVOICE_HDR_OLd>().GetAll();
                Invoice_HDRMaster invHDRMaster = new Invoice_HDRMaster();
                if (list.Count() > 0)
                {
                    // This method picks the newest row by key, not by date. Ordering by INVOICE_ID
                    // descending returns the row with the largest ID.
                    invoiceDetail = work.Repository<INVOICE_HDR_OLd>().GetAll().OrderByDescending(m => m.INVOICE_ID).FirstOrDefault();

                    // Rows from INVOICE_HDR_OLd are mapped into the same Invoice_HDRMaster type
                    // that the INVOICE_HDR path uses.
                    invHDRMaster = (Invoice_HDRMaster)mapper.Map(invoiceDetail, typeof(INVOICE_HDR_OLd), typeof(Invoice_HDRMaster));
                }
                return invHDRMaster;
            }
        }

        /// <summary>
        /// Returns the invoice detail line for one part on one invoice, mapped to
        /// Invoice_DTLMaster. Note the argument order: part ID first, then invoice ID.
        /// </summary>
        public Invoice_DTLMaster GetQtyByInvcId(int PartId, int InvoiceId)
        {
            using (UnitOfWork work = new UnitOfWork())
            {
                // Both IDs must match. When several lines share the same part and invoice, only
                // one is returned, and with no ordering which one is unspecified.
                var invInfo = work.Repository<INVOICE_DTL>().GetAll().Where(m => m.INVOICE_ID == InvoiceId && m.PARTID == PartId).FirstOrDefault();

                // The match is mapped while the unit of work is still open, as in the other
                // lookups.
                return mapper.Map<Invoice_DTLMaster>(invInfo);
            }
        }
    }
}
