/*
 * Holds one flat dealer record with customer, vendor, tax, payment, transport and pricing fields
 * as settable properties, with no validation or behavior. Most values are strings, so codes and
 * numbers such as PinCode or MobileNumber keep any leading zeros and their format is never
 * checked. Numeric and date fields are nullable and stay null until set, so callers must test
 * HasValue before doing arithmetic with them.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SAPDealerMaster
    {
        public string SalesOrganization { get; set; }
        public string DistributionChannel { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerLinkage { get; set; }
        public string GSTNumber { get; set; }
        public string VendorCode { get; set; }
        public string VendorLinkage { get; set; }
        /// <summary>
        /// An unset credit limit is null, not zero, so a sum over dealers needs a null check or
        /// GetValueOrDefault.
        /// </summary>
        public Nullable<decimal> CustomerCreditLimit { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyCity { get; set; }
        public string PinCode { get; set; }
        public string CompanyState { get; set; }
        public string CompanyCountry { get; set; }
        public string CustomerGroupCode { get; set; }
        public string CustomerGroupName { get; set; }
        public string SearchTerm1 { get; set; }
        public string ECCNumber { get; set; }
        public string ExciseRegistrationNumber { get; set; }
        public string ExciseRegistrationRange { get; set; }
        public string ExciseDivision { get; set; }
        public Nullable<decimal> ExciseCommissionerate { get; set; }
        public string CSTNumber { get; set; }
        public string LSTNumber { get; set; }
        public string PANNumber { get; set; }
        public string ServiceTaxRegistrationNumber { get; set; }
        public string PaymentTerms { get; set; }
        public string PaymentTermsText { get; set; }
        public Nullable<int> ReconAccount { get; set; }
        public string CMCode { get; set; }
        public string TransportCode { get; set; }
        public string TransportName { get; set; }
        public string FreightTerm1 { get; set; }
        public string FreightTerm2 { get; set; }
        public Nullable<decimal> FreightAmount { get; set; }
        public string TransportZone { get; set; }
        public string TransportZoneName { get; set; }
        /// <summary>
        /// Kept as a plain string; the class gives its values no meaning and does not exclude
        /// flagged records.
        /// </summary>
        public string DeletionFlag { get; set; }
        /// <summary>
        /// Same name and type as SAPDealerDiscountMaster.PriceGroup, so the two can be matched on
        /// it; with nullable ==, two nulls compare equal, so unset groups on both sides would match
        /// each other.
        /// </summary>
        public Nullable<decimal> PriceGroup { get; set; }
        public string PriceGroupDescription { get; set; }
        public string UnloadingPostring { get; set; }
        public string CustomerCreatedBy { get; set; }
        /// <summary>
        /// Creation and change dates are nullable, so an unset date is null rather than
        /// DateTime.MinValue.
        /// </summary>
        public Nullable<System.DateTime> CustomerCreationDate { get; set; }
        public string LastCustomerChangesBy { get; set; }
        public Nullable<System.DateTime> LastCustomerChangesDate { get; set; }
        public Nullable<int> CashMgmtAccount { get; set; }
        public string Target { get; set; }
        public string BillingAddress { get; set; }
        public string Plant { get; set; }
        public string MainDealerCode { get; set; }
    }
}
