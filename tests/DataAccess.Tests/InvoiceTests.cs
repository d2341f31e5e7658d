/*
 * Exercises the sync paths of the invoice and collection data classes against the shared database.
 * Masters and invoices take the route the external feed takes: rows go into a staging table, by
 * plain SQL or by an InvoiceDB insert or merge, then a CollectionDB InsertStgtoDms call moves them
 * into the DMS tables, where the test reads them back. The helpers build on each other: NewInvoice
 * needs the dealer code and part code that NewDealer and NewPart hand out through out parameters.
 * The collection test follows a fixed order of save, submit and status update, checking what is
 * pending after each step.
 */
using BusinessObject;
using DataAccess.Entities;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Invoices from SAP, DA info, account statements, collections against invoices and the staging moves,
    // called as the DMS web site and its SAP jobs call them. The staging moves take every unsynced row,
    // so the classes that use them run one after another.
    [Collection("SAP staging")]
    public class InvoiceTests
    {
        // Plain SQL for reference rows that the library does not write (SAP staging rows, users, deposit types).
        internal static object Sql(string sql, params object[] args)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    // Argument i becomes parameter @pi in the SQL text (@p0, @p1, ...); a C# null
                    // is sent as DBNull.Value, the ADO.NET value for SQL NULL.
                    for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
                    // The scalar comes back untyped: callers cast a RETURNING id to int, while
                    // count(*) arrives as a long (hence 2L) and string_agg as a string.
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// A random eight-digit number from 10000000 to 99999998, since Random.Next excludes its
        /// upper bound.
        /// </summary>
        internal static string Code() => new Random().Next(10000000, 99999999).ToString();

        // A dealer as SAP sends it: a staged customer (code with leading zeros) moved into the dealer master.
        internal static int NewDealer(out string code, string plantCode = null)
        {
            // Customer codes are staged with leading zeros: code 12345678 goes in as 000012345678,
            // and after the move the dealer is found by the bare code. A null plant code is stored
            // as NULL.
            code = Code();
            Sql("insert into dbo.sap_dealer_stg (customercode, companyname, plantcode) values (@p0, @p1, @p2)", "0000" + code, GeographyTests.Unique("Dealer"), plantCode);
            new CollectionDB().InsertStgtoDmsDEALER();
            return (int)Sql("select dealer_id from dbo.adm_dealer where dealercode = @p0", code);
        }

        // A part as SAP sends it, moved into the part master.
        internal static int NewPart(out string code, decimal mrp = 100, string subCategoryCode = null)
        {
            // A part is keyed by its material code, "M" plus eight digits, which is found as
            // sap_partnumber after the move.
            code = "M" + Code();
            Sql("insert into dbo.sync_part_stg (materialcode, description, mrp, subcategorycode) values (@p0, 'Part', @p1, @p2)", code, mrp, subCategoryCode);
            new CollectionDB().InsertStgtoDmsPART();
            return (int)Sql("select part_id from dbo.pa_part where sap_partnumber = @p0", code);
        }

        /// <summary>
        /// The customer number is padded like a staged dealer's; BasicValue is quantity times
        /// price, e.g. 3 × 10 = 30, with no discount.
        /// </summary>
        internal static SAPInvoiceDetailMaster Line(string dealerCode, string invoiceNo, DateTime date, string part, decimal qty, decimal price) =>
            new SAPInvoiceDetailMaster
            {
                CustomerNumber = "0000" + dealerCode, InvoiceNumber = invoiceNo, InvoiceDate = date, MaterialNumber = part,
                MaterialDescription = "Part", TotalQuantity = qty, UnitPrice = price, BasicValue = qty * price, Discount = 0
            };

        // An invoice of one line synced from SAP into the invoices.
        internal static int NewInvoice(int dealerId, string dealerCode, string part, decimal qty, decimal price)
        {
            // Staging the line is not enough: the invoice is listed for the dealer only after
            // InsertStgtoDmsINVOICE has moved it.
            string no = "INV" + Code();
            new InvoiceDB().insertInvoice(new List<SAPInvoiceDetailMaster> { Line(dealerCode, no, DateTime.Today, part, qty, price) }, DateTime.Now);
            new CollectionDB().InsertStgtoDmsINVOICE();
            return new InvoiceDB().GetAllInvoiceByDealerId(dealerId).Single(i => i.INVOICENUMBER == no).INVOICE_ID;
        }

        /// <summary>
        /// A user tied to the dealer, with a random user code; the new user_id comes back through
        /// RETURNING.
        /// </summary>
        internal static int NewUser(int dealerId) =>
            (int)Sql("insert into dbo.adm_user (dealer_id, usercode, isactive) values (@p0, @p1, 'Y') returning user_id", dealerId, Code());

        [Fact]
        public void SapInvoicesAreStagedMovedAndRead()
        {
            int dealerId = NewDealer(out string dealer);
            int a = NewPart(out string partA), b = NewPart(out string partB);
            string first = "INV" + Code(), latest = "INV" + Code();
            // Sixty years ahead puts this invoice after every other dated one in the shared
            // tables, so it is listed first for the dealer and is the overall latest.
            DateTime later = DateTime.Now.AddYears(60);

            new InvoiceDB().insertInvoice(new List<SAPInvoiceDetailMaster>
                { Line(dealer, first, DateTime.Today, partA, 3, 10), Line(dealer, first, DateTime.Today, partB, 2, 5) }, DateTime.Now);
            var merged = Line(dealer, latest, later, partA, 1, 7);
            merged.BILLINGTYPE = "ZF2";
            merged.PreparationTime = "10:30:00";
            merged.SYCDATE = DateTime.Now;
            // mergeInvoice stages a line that also carries billing type, preparation time and sync
            // date.
            new InvoiceDB().mergeInvoice(new List<SAPInvoiceDetailMaster> { merged });
            new CollectionDB().InsertStgtoDmsINVOICE();

            // A header per invoice number, its amount summed from its lines, the latest first.
            var invoices = new InvoiceDB().GetAllInvoiceByDealerId(dealerId);
            Assert.Equal(new[] { latest, first }, invoices.Select(i => i.INVOICENUMBER));
            // The first invoice's amount is the sum of its lines: 3 × 10 + 2 × 5 = 40.
            Assert.Equal(40m, invoices[1].INVOICEAMOUNT);
            // The billing type comes back as INVOICETYPE and the preparation time string
            // "10:30:00" as a TimeSpan.
            Assert.Equal(("ZF2", new TimeSpan(10, 30, 0)), (new InvoiceDB().GetByInvoiceId(invoices[0].INVOICE_ID).INVOICETYPE, invoices[0].PREPARATIONTIME.Value));
            // Looked up by part id and invoice id, part b's line holds its quantity of 2.
            Assert.Equal(2, new InvoiceDB().GetQtyByInvcId(b, invoices[1].INVOICE_ID).TOTALQUANTITY);
            Assert.Equal(latest, new InvoiceDB().GetLastInvoiceDetail().INVOICENUMBER);
            Assert.Contains(new CollectionDB().GetAllInvoiceByDealerId(dealerId), i => i.INVOICENUMBER == first);
            // A freshly made dealer has no invoices.
            Assert.Empty(new CollectionDB().GetAllInvoiceByDealerId(NewDealer(out _)));

            // Old invoices go to the old tables.
            string old = "OLD" + Code();
            // oldinsertInvoice writes to the old tables, where the amount is summed from the line
            // too: 4 × 2 = 8.
            new InvoiceDB().oldinsertInvoice(new List<SAPInvoiceDetailMaster> { Line(dealer, old, DateTime.Today, partA, 4, 2) }, DateTime.Now);
            Invoice_HDRMaster last = new InvoiceDB().oldGetLastInvoiceDetail();
            Assert.Equal(old, last.INVOICENUMBER);
            Assert.Equal(8m, last.INVOICEAMOUNT);
        }

        [Fact]
        public void DaInfoIsInsertedUpdatedMergedAndFound()
        {
            string customer = Code(), material = "M" + Code(), invoice = "INV" + Code();
            DateTime sync = DateTime.Now.AddYears(60);
            // Builds a DA row that shares customer, invoice and sync date and differs only in
            // material and quantity.
            SAP_DAInfoMaster Da(string m, decimal qty) =>
                new SAP_DAInfoMaster { CustomerNumber = customer, MaterialNumber = m, InvoiceNumber = invoice, AllocQuantity = qty, SyncDate = sync };

            new InvoiceDB().insertDAInfo(Da(material, 5));
            new InvoiceDB().insertDAInfo(Da(material, 6));
            // After two inserts with the same keys, reading by material, customer and invoice
            // gives the second quantity, 6.
            Assert.Equal(6m, new InvoiceDB().getDAInfoByParameter(material, customer, invoice).AllocQuantity);

            // The merge replaces the row with the same keys and adds the new one.
            string other = "M" + Code();
            // One row repeats the keys of the earlier inserts with quantity 7; the other has a new
            // material.
            new InvoiceDB().mergeDAInfo(new List<SAP_DAInfoMaster> { Da(material, 7), Da(other, 1) });
            Assert.Equal(7m, new InvoiceDB().getDAInfoByParameter(material, customer, invoice).AllocQuantity);
            Assert.Equal(1m, new InvoiceDB().getDAInfoByParameter(other, customer, invoice).AllocQuantity);
            // Two staging rows in all for the customer, one per material, so the repeated inserts
            // and the merge leave one row per key.
            Assert.Equal(2L, Sql("select count(*) from dbo.sap_dainfo_stg where customernumber = @p0", customer));
            // The sync date sixty years ahead makes this customer's rows the latest.
            Assert.Equal(customer, new InvoiceDB().GetLastDAInfoDetail().CustomerNumber);
        }

        [Fact]
        public void AccountStatementOutstandingAndSapErrorsAreKept()
        {
            string customer = Code();
            // Sixty years ahead and cut to the date, so it is the latest sync date in the table
            // and compares equal as a date alone.
            DateTime sync = DateTime.Now.AddYears(60).Date;
            new InvoiceDB().InsertAccountInfo(new AccountStatementMaster { CUSTOMERNUMBER = customer, DOCUMENTNO = "D1", AMOUNT = 10, SYNCDATE = DateTime.Today });
            new InvoiceDB().mergeAccountStatementInfo(new List<AccountStatementMaster>
            {
                new AccountStatementMaster { CUSTOMERNUMBER = customer, DOCUMENTNO = "D1", AMOUNT = 15, NODAYS = 1, SYNCDATE = sync },
                new AccountStatementMaster { CUSTOMERNUMBER = customer, DOCUMENTNO = "D2", AMOUNT = 20, NODAYS = 2, SYNCDATE = sync }
            });
            // The merge replaced D1's amount of 10 with 15 and added D2.
            Assert.Equal(15m, new InvoiceDB().getAccInfoByParameter(customer, "D1").AMOUNT);
            Assert.Equal(20m, new InvoiceDB().getAccInfoByParameter(customer, "D2").AMOUNT);
            Assert.Equal(sync, new InvoiceDB().getAccountStatementSyncDate());

            // A customer's outstanding items are replaced by the next list.
            AccountOutstandingMaster Item(string doc) => new AccountOutstandingMaster { ID = 0, CUSTOMERNUMBER = customer, ACCOUNTDOCNO = doc, AMOUNT = 5, SYNCDATE = sync };
            // The second call leaves only C for the customer: string_agg over the rows left gives
            // "C", not "A,B,C".
            new InvoiceDB().InsertAccountOutstandingInfo(new List<AccountOutstandingMaster> { Item("A"), Item("B") });
            new InvoiceDB().InsertAccountOutstandingInfo(new List<AccountOutstandingMaster> { Item("C") });
            Assert.Equal("C", Sql("select string_agg(accountdocno, ',') from dbo.outstanding_stg where customernumber = @p0", customer));

            string error = GeographyTests.Unique("Error");
            // The error row is found again by its unique message.
            new InvoiceDB().insertSAPError(new SAP_ErrorMaster { ERRORMSG = error, DATE = DateTime.Now, FUNCTIONTYPE = "INVOICE" });
            Assert.Equal("INVOICE", Sql("select functiontype from dbo.sap_error where errormsg = @p0", error));
        }

        [Fact]
        public void CollectionAgainstAnInvoiceLowersWhatIsPending()
        {
            int dealerId = NewDealer(out string dealer);
            NewPart(out string part);
            // Quantity 10 at price 10 makes an invoice worth 100.
            int invoiceId = NewInvoice(dealerId, dealer, part, 10, 10);
            int userId = NewUser(dealerId);
            // Deposit types and payment modes have no insert in the library, so both come in by
            // SQL.
            int depositType = (int)Sql("insert into dbo.mst_deposittype (deposittypename, isactive) values (@p0, 'Y') returning deposittypeid", GeographyTests.Unique("Cheque"));
            int paymentMode = (int)Sql("insert into dbo.mst_paymentmode (paymentmodename, isactive) values (@p0, 'Y') returning paymentmodeid", GeographyTests.Unique("Bank"));
            Assert.Contains(new CollectionDB().GetAllDepositType(), d => d.DEPOSITTYPEID == depositType);
            Assert.Contains(new CollectionDB().GetAllPaymentMode(), p => p.PAYMENTMODEID == paymentMode);

            // Before any collection the dealer has one line pending, for the invoice's whole 100.
            CollectionDtlMaster pendingLine = new CollectionDB().GetLineItemCollectionInfoInvoiceId(dealerId).Single();
            Assert.Equal(invoiceId, pendingLine.INVOICEID);
            Assert.Equal(100m, pendingLine.AMOUNT);

            var header = new CollectionMaster { DEALERID = dealerId, EMPID = 0, PAYMENTMODEID = paymentMode, DEPOSITTYPEID = depositType, COLLECTIONDATE = DateTime.Now, COLLECTIONAMOUNT = 60 };
            // Saving a collection of 60 against the invoice returns the new collection code.
            string code = new CollectionDB().insertCollection(header,
                new List<CollectionDtlMaster> { new CollectionDtlMaster { INVOICEID = invoiceId, RECIVEDAMOUNT = 60, ISAMOUNTRECEIVED = "Y" } }, "SAVE", userId);
            Assert.StartsWith("COL", code);
            // What stays pending is the bill less what was received: 100 − 60 = 40.
            Assert.Equal(40m, new CollectionDB().GetAllPendingAmountInvoiceByDealerId(dealerId).Single().INVOICEAMOUNT);

            // The saved collection, its line against the invoice and its views.
            CollectionMaster saved = new CollectionDB().GetSavedCollectionByDealerId(dealerId);
            Assert.Equal(code, saved.COLLECTIONCODE);
            CollectionDtlMaster line = new CollectionDB().GetCollectionDtlByCollectionId(saved.COLLECTIONID).Single();
            Assert.Equal(new decimal?[] { 100m, 60m }, new[] { line.BILLAMOUNT, line.RECIVEDAMOUNT });
            CollectionMaster view = new CollectionDB().GetCollectionByCollectionId(saved.COLLECTIONID);
            Assert.StartsWith("Dealer", view.DEALERNAME);
            // An unknown collection id gives null.
            Assert.Null(new CollectionDB().GetCollectionByCollectionId(-1));
            Assert.StartsWith("Cheque", new CollectionDB().GetCollectionForSAPByCollectionId(saved.COLLECTIONID).DEPOSITTYPENAME);
            // With today as both dates and status "ALL" the saved collection is found; with no
            // dates and "APPROVED" it is not listed.
            Assert.Contains(new CollectionDB().GetAllCollectionByUserId(userId, DateTime.Today, DateTime.Today, "ALL"), c => c.COLLECTIONCODE == code);
            Assert.Empty(new CollectionDB().GetAllCollectionByUserId(userId, null, null, "APPROVED"));

            // Submitted with the whole amount received, nothing is pending; sent to SAP, it leaves the SAP list.
            line.RECIVEDAMOUNT = 100;
            saved.COLLECTIONAMOUNT = 100;
            // Calling insertCollection with the saved header and "SUBMIT" keeps the same code and
            // raises the received amount to the whole 100.
            Assert.Equal(code, new CollectionDB().insertCollection(saved, new List<CollectionDtlMaster> { line }, "SUBMIT", userId));
            Assert.Empty(new CollectionDB().GetAllPendingAmountInvoiceByDealerId(dealerId));
            Assert.Empty(new CollectionDB().GetLineItemCollectionInfoInvoiceId(dealerId));
            // The submitted collection waits in the list of collections for the external system.
            Assert.Contains(new CollectionDB().GetPendinCollectionFromSAP(), c => c.COLLECTIONID == saved.COLLECTIONID);
            CollectionMaster sent = new CollectionDB().GetCollectionForSAPByCollectionId(saved.COLLECTIONID);
            // After submitting, the collection status is 2.
            Assert.Equal(2, sent.COLLECTIONSTATUS);
            sent.SAP_STATUS = 1;
            // Setting SAP_STATUS to 1 and saving the header takes the collection off that list.
            new CollectionDB().UpdateHDR(sent);
            Assert.DoesNotContain(new CollectionDB().GetPendinCollectionFromSAP(), c => c.COLLECTIONID == saved.COLLECTIONID);
        }
    }
}
