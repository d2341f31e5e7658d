/*
 * Declares invoice data access: invoice lookups by id or dealer, and writes that bring SAP
 * invoice, DA info, account statement and outstanding data into the local store. Each of the
 * last-record reads returns a single object, and the account statement sync date is nullable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IInvoiceDB
    {
        Invoice_HDRMaster GetByInvoiceId(int invoiceid);
        List<Invoice_HDRMaster> GetAllInvoiceByDealerId(int dealerId);
        
        /* for merge data to local DB from SAP Service */
        
        string insertInvoice(List<SAPInvoiceDetailMaster> invoiceDetailMasterList,DateTime syncDate);
        /// <summary>
        /// Inserts one DA info record, while mergeDAInfo below takes a list.
        /// </summary>
        string insertDAInfo(SAP_DAInfoMaster SAPDAInfoMaster);
        void mergeDAInfo(List<SAP_DAInfoMaster> SAPDAInfoMasterList);
        /// <summary>
        /// A DA info record is identified by material, customer and invoice number together.
        /// </summary>
        SAP_DAInfoMaster getDAInfoByParameter(string MaterialNumber, string CustomerNumber, string InvoiceNumber);
        SAP_DAInfoMaster GetLastDAInfoDetail();
        Invoice_HDRMaster GetLastInvoiceDetail();

        void insertSAPError(SAP_ErrorMaster model);
        /* for merge data to local DB from SAP Service */
        Invoice_HDRMaster oldGetLastInvoiceDetail();
        /// <summary>
        /// Has the same signature as insertInvoice.
        /// </summary>
        string oldinsertInvoice(List<SAPInvoiceDetailMaster> invoiceDetailMasterList, DateTime syncDate);
        AccountStatementMaster getAccInfoByParameter(string CustomerNumber, string AccountDocNo);
        void mergeAccountStatementInfo(List<AccountStatementMaster> SAPAccInfoMasterList);
        /// <summary>
        /// Returns a nullable date, so callers must handle a missing sync date.
        /// </summary>
        DateTime? getAccountStatementSyncDate();
        Invoice_DTLMaster GetQtyByInvcId(int PartId, int InvoiceId);
        void mergeInvoice(List<SAPInvoiceDetailMaster> InvoiceDetailMaster);
        void InsertAccountInfo(AccountStatementMaster account);
        void InsertAccountOutstandingInfo(List<AccountOutstandingMaster> AccountOutstandingList);
    }
}
