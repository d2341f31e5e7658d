/*
 * Declares the collection data-access contract: collections per user with an optional date range
 * and category, deposit types and payment modes, collection headers and detail lines, dealer
 * invoices offered for collection, and SAP-related reads.
 */
using System;
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface ICollectionDB
    {
        /// <summary>
        /// Both dates are nullable, so either end of the range can be left open.
        /// </summary>
        List<CollectionMaster> GetAllCollectionByUserId(int userId, DateTime? fromDate,DateTime? toDate, string category);
        List<DepositTypeMaster> GetAllDepositType();
        List<PaymentModeMaster> GetAllPaymentMode();

        CollectionMaster GetCollectionByCollectionId(int CollectionId);
        CollectionMaster GetCollectionForSAPByCollectionId(int CollectionId);
        List<CollectionDtlMaster> GetCollectionDtlByCollectionId(int CollectionId);


        /* Invoice against system for Collection */

        List<Invoice_HDRMaster> GetAllInvoiceByDealerId(int DealerId);
        List<CollectionDtlMaster> GetLineItemCollectionInfoInvoiceId(int DealerId);
        /// <summary>
        /// Takes the header, its detail list, an action name and the user id in one call and
        /// returns a string.
        /// </summary>
        string insertCollection(CollectionMaster collectionMaster, List<CollectionDtlMaster> collectionDtlMasterList, string ActionName, int User_Id);

        /* Show Only those Invoices on Collection screen whose pending amount is not equal to or less than 0. */

        List<Invoice_HDRMaster> GetAllPendingAmountInvoiceByDealerId(int DealerId);

        /* Invoice against system for Collection */

        void UpdateHDR(CollectionMaster collectionMaster);

        List<CollectionMaster> GetPendinCollectionFromSAP();

        CollectionMaster GetSavedCollectionByDealerId(int dealerId);

        /// <summary>
        /// These three staging loads take no arguments and return nothing.
        /// </summary>
        void InsertStgtoDmsPART();
        void InsertStgtoDmsDEALER();
        void InsertStgtoDmsINVOICE();

    }
}
