/*
 * Builds the AutoMapper setup that copies data between the upper-case data types and the matching
 * ...Master and other business types, and hands it out through one shared instance. Callers reach
 * the instance through Current, then read Setting or call GetSetting to get an IMapper. Each such
 * call builds a new MapperConfiguration from the same registrations and returns a mapper bound to
 * it. No state is kept between calls apart from the single instance itself. The first region
 * registers maps from the upper-case types to the business types, and the second region registers
 * maps in the other direction.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Model;

namespace DataAccess.Generic
{
    public class MapperSetting
    {

        /// <summary>
        /// Created by the static field initializer before Current is first read. The CLR runs that
        /// initializer once per type, so every caller gets this same object. The object holds no
        /// fields, so sharing it carries no mutable state.
        /// </summary>
        private static MapperSetting mapper = new MapperSetting();

        /// <summary>
        /// Private so that the field above is the only way to get an instance. Nothing needs to be
        /// set up here, because all the work happens in GetSetting.
        /// </summary>
        private MapperSetting()
        {

        }

        /// <summary>
        /// Returns the single instance. It never returns null, because the field is assigned when
        /// the type is initialized and is never reassigned.
        /// </summary>
        public static MapperSetting Current
        {
            get
            {
                return mapper;
            }
        }

        /// <summary>
        /// Has no cached value and just forwards to GetSetting. Each read therefore builds the
        /// whole configuration again and returns a new IMapper. A caller that keeps the returned
        /// mapper reuses one configuration instead of rebuilding it on every access.
        /// </summary>
        public IMapper Setting
        {
            get
            {
                return GetSetting();
            }
        }


        /// <summary>
        /// Registers every type pair inside the configuration lambda and then turns the
        /// configuration into a mapper. Nothing is cached, so two calls return two independent
        /// IMapper objects with identical maps.
        /// </summary>
        public IMapper GetSetting()
        {
            // The lambda runs while MapperConfiguration is being constructed, so every CreateMap
            // call and option must be set inside it. Once the constructor returns, this
            // configuration cannot be changed.
            var config = new MapperConfiguration(cfg =>
            {
                // Lets AutoMapper build a map on first use for any source and destination pair
                // that has no CreateMap below. For example, a DaytypeMaster-to-MST_DAYTYPE map is
                // never registered, so such a request depends on this setting rather than failing
                // for lack of a map.
                cfg.CreateMissingTypeMaps = true;
                // Enumerable's private extension methods (new in .NET) break AutoMapper 8's member search: keep the public ones.
                ((System.Collections.Generic.List<System.Reflection.MethodInfo>)((AutoMapper.Configuration.IProfileConfiguration)cfg).SourceExtensionMethods).RemoveAll(m => !m.IsPublic);
                #region DataAccess Profile
                // Each pair copies members whose names match by AutoMapper convention. For
                // example, Map<DealerMaster>(dealerEntity) uses this registration to fill a new
                // DealerMaster from the same-named properties of an ADM_DEALER. Nested members are
                // mapped with whichever registered or on-demand map fits their types.
                cfg.CreateMap<ADM_DEALER, DealerMaster>();
                cfg.CreateMap<ADM_DEALER_ADDRESS, DealerAddressMaster>();
                cfg.CreateMap<ADM_DEALER_PRODUCTCATEGORY, DealerProductCategoryMaster>();
                cfg.CreateMap<ADM_ROLE, RoleMaster>();
                cfg.CreateMap<ADM_ROLE_MENU, RoleMenuMapping>();
                cfg.CreateMap<ADM_ROLEMENU_PERMISSION, RoleMenuPermissionMapping>();
                cfg.CreateMap<ADM_USER, UserMaster>();
                cfg.CreateMap<ADM_USER_AREA, UserAreaMaster>();
                cfg.CreateMap<ADM_USER_TYPE, UserTypeMaster>();
                cfg.CreateMap<COMPLAINT_HDR, Complaint_HDRMaster>();
                cfg.CreateMap<CM_CITY, CityMaster>();
                cfg.CreateMap<CM_COUNTRY, CountryMaster>();
                cfg.CreateMap<CM_DEPARTMENT, DepartmentMaster>();
                cfg.CreateMap<CM_DESIGNATION, DesignationMaster>();
                cfg.CreateMap<CM_DISTRICT, DistrictMaster>();
                cfg.CreateMap<CM_EMP, EmployeeMaster>();
                cfg.CreateMap<CM_EMP_AD, Employee_Address>();
                cfg.CreateMap<CM_PART_FAMILY, PartFamilyMaster>();
                cfg.CreateMap<CM_PIN, PinMaster>();
                cfg.CreateMap<CM_PLANT, PlantMaster>();
                cfg.CreateMap<CM_PRODUCT_CATEGORY, ProductCategoryMaster>();
                cfg.CreateMap<CM_PROSPECT_TYPE, ProspectTypeMaster>();
                cfg.CreateMap<CM_SEGMENT, SegmentMaster>();
                cfg.CreateMap<CM_STATE, StateMaster>();
                cfg.CreateMap<CM_SUB_CATEGORY, SubCategoryMaster>();
                cfg.CreateMap<CM_TERRITORY, TerritoryMaster>();
                cfg.CreateMap<CM_TERRITORY_DISTRICT, TerritoryDistrictMaster>();
                cfg.CreateMap<CM_ZONE, ZoneMaster>();
                cfg.CreateMap<CM_ZONE_STATE, ZoneStateMaster>();
                cfg.CreateMap<ITEM_GROUP_DTL, ItemGroupDetailMaster>();
                cfg.CreateMap<ITEM_GROUP_HDR, ItemGroupMaster>();
                cfg.CreateMap<INVOICE_HDR, Invoice_HDRMaster>();
                cfg.CreateMap<MST_DEALER_CATEGORY, DealerCategoryMaster>();
                cfg.CreateMap<MST_MENU, MenuMaster>();
                cfg.CreateMap<MST_MENU_PERMISSION, MenuPermissionMapMaster>();
                cfg.CreateMap<MST_PERMISSION, PermissionMaster>();
                cfg.CreateMap<MST_PRODUCT_DIVISION, ProductDivisionMaster>();
                cfg.CreateMap<PA_PART, PartMaster>();
                cfg.CreateMap<PARTY_GROUP_DTL, PartyGroupDtlMaster>();
                cfg.CreateMap<PARTY_GROUP_HDR, PartyGroupHdrMaster>();
                cfg.CreateMap<PROSPECT_ADDRESS, ProspectAddressMaster>();
                cfg.CreateMap<PROSPECT_HDR, ProspectMaster>();
                cfg.CreateMap<PROSPECT_PRODUCTCATEGORY, ProspectProductCategoryMaster>();
                cfg.CreateMap<SCHEME_HDR, SchemeHDRMaster>();
                cfg.CreateMap<SCHEME_DEALER_DTL, SchemePartyDetailMaster>();
                cfg.CreateMap<SCHEME_ITEM_DTL, SchemeItemDetailMaster>();
                cfg.CreateMap<SCHEME_SLAB_DTL, SchemeSlabDetailMaster>();
                cfg.CreateMap<CM_CASETYPE, CaseTypeMaster>();
                cfg.CreateMap<CASETYPE_EMP_MAPPING, CaseType_EmpMappingMaster>();
                cfg.CreateMap<CM_COMPLAINTTYPE, ComplaintTypeMaster>();
                cfg.CreateMap<CM_CASETYPE, CaseTypeMaster>();
                cfg.CreateMap<COMPLAINT_HDR, Complaint_HDRMaster>();
                cfg.CreateMap<COMPLAINT_DTL, Complaint_DTLMaster>();
                cfg.CreateMap<CLAIM_HDR, ClaimHdrMaster>();
                cfg.CreateMap<CLAIM_DTL, ClaimDtlMaster>();
                cfg.CreateMap<CM_CLAIMREASON, ClaimReasonMaster>();
                cfg.CreateMap<CLAIMREASON_SUBCATEGORY_MAPPPING, ClaimReasonSubcategoryMaster>();
                cfg.CreateMap<MST_OEM, OemMaster>();
                cfg.CreateMap<MST_UOM, UmoMaster>();
                cfg.CreateMap<MST_VEHICLETYPE, VehicleTypeMaster>();
                cfg.CreateMap<COLLECTION_HDR, CollectionMaster>();
                cfg.CreateMap<COLLECTION_DTL, CollectionDtlMaster>();
                cfg.CreateMap<MST_OEM, OemMaster>();
                cfg.CreateMap<MST_UOM, UmoMaster>();
                cfg.CreateMap<MST_VEHICLETYPE, VehicleTypeMaster>();
                cfg.CreateMap<DSR_HDR, DSR_HDRMaster>();
                cfg.CreateMap<MST_DAYTYPE, DaytypeMaster>();
                cfg.CreateMap<MST_DEPOSITTYPE, DepositTypeMaster>();
                cfg.CreateMap<MST_PAYMENTMODE, PaymentModeMaster>();
                cfg.CreateMap<INVOICE_HDR, Invoice_HDRMaster>();
                cfg.CreateMap<CM_ACCOUNT, AccountMaster>();
                cfg.CreateMap<CM_TRAVELMODE, TravelModeMaster>();
                cfg.CreateMap<MST_TRAVELCOMPONENT, TravelComponentMaster>();
                cfg.CreateMap<TRAVELNORMS_HDR, TravelNormsHDRMaster>();
                cfg.CreateMap<TRAVELNORMS_DTL, TravelNormsDTLMaster>();
                cfg.CreateMap<TRAVELNORMS_MODEMAP, TravelNorms_ModeMapMaster>();
                cfg.CreateMap<DSR_DTL, DSR_DTLMaster>();
                cfg.CreateMap<SAP_DAINFO_STG, SAP_DAInfoMaster>();
                cfg.CreateMap<TRAVEL_EXP_HDR, TravelExpHDRMaster>();
                cfg.CreateMap<TRAVEL_EXP_DETAIL, TravelExpDetailMaster>();
                cfg.CreateMap<TRAVEL_OTHER, TravelOtherMaster>();
                cfg.CreateMap<TRAVEL_LODGING, TravelLodgingMaster>();
                cfg.CreateMap<TRAVEL_TIFFIN, TravelTiffinMaster>();
                cfg.CreateMap<MST_FIELDROLE_HIER, FieldRoleHIERMaster>();
                cfg.CreateMap<MST_APPROVAL_HDR, ApprovalHDRMaster>();
                cfg.CreateMap<MST_APPROVAL_FNC, ApprovalFNCMaster>();
                cfg.CreateMap<ADM_DEALER_TARGET, DealerTargetMaster>();
                cfg.CreateMap<ADM_DEALER_CAT_TARGET, CategoryDealerTargetMaster>();
                cfg.CreateMap<ADM_USER_PASSWORD, UserPasswordMaster>();
                cfg.CreateMap<SAP_ERROR, SAP_ErrorMaster>();
                cfg.CreateMap<TRAVEL_FARE, TravelFareMaster>();
                cfg.CreateMap<POS_HDR, POSHDRMaster>();
                cfg.CreateMap<POS_DTL, POSDTLMaster>();
                cfg.CreateMap<POS_BILL_HDR, POS_Bill_HdrMaster>();
                cfg.CreateMap<POS_BILL_DTL, POS_Bill_DtlMaster>();
                cfg.CreateMap<TRAVEL_EXP_APPROVAL, TravelExpApprovalMaster>();
                cfg.CreateMap<TRAVEL_EXP_NORMANDVALUE, TravelExpNormedValMaster>();
                cfg.CreateMap<TRAVEL_APPROVAL_HDR, TravelApprovalHdrMaster>();
                cfg.CreateMap<TRAVEL_APPROVAL_DTL, TravelApprovalDtlMaster>();
                cfg.CreateMap<EMP_ATTENDANCE, EmpAttendanceMaster>();
                cfg.CreateMap<CM_SMSMAIL_MAIL, SmsMailMaster>();
                cfg.CreateMap<PO_CART, PoCartMaster>();
                // A second source type that produces Invoice_HDRMaster, alongside the INVOICE_HDR
                // map. The source object's runtime type decides which of the two maps is applied,
                // so both kinds of invoice rows end up as the same business type.
                cfg.CreateMap<INVOICE_HDR_OLd, Invoice_HDRMaster>();
                // Registers both directions for the attachment pair inside this region. Because of
                // that, the second region has no attachment entry of its own, yet mapping works
                // both ways.
                cfg.CreateMap<Complaint_DTL_AttachmentMaster, COMPLAINT_DTL_ATTACHMENT>();
                cfg.CreateMap<COMPLAINT_DTL_ATTACHMENT, Complaint_DTL_AttachmentMaster>();
                cfg.CreateMap<ACCOUNT_STATEMENT_STG, AccountStatementMaster>();
                cfg.CreateMap<SYNC_INVOICE_STG, SAPInvoiceDetailMaster>();
                cfg.CreateMap<CM_MAINSEGMENT, MainSegmentMaster>();
                cfg.CreateMap<DSR_PLANEDCITIES, DSRPlannedCity>();
                cfg.CreateMap<TRAVEL_ATTECHMENT, TravelAttechmentMaster>();
                cfg.CreateMap<TEMP_COMPLAINT_ATTATCHMENTS, TempComplaintAttatchmentMaster>();

                // Version and notification rows come out as business objects here. Their reverse
                // maps are at the end of the second region.
                cfg.CreateMap<MST_APPVERSION, AppVersionMaster>();
                cfg.CreateMap<MST_NOTIFICATION, NotificationMaster>();


                #endregion
                #region BusinessObject Profile
                // Reverse direction, used when business objects are turned back into the
                // upper-case types. A call such as Map(source, existingEntity) overwrites the
                // matching members of an object that already exists, and Map<T>(source) creates a
                // new one.
                cfg.CreateMap<DealerMaster, ADM_DEALER>();
                cfg.CreateMap<DealerAddressMaster, ADM_DEALER_ADDRESS>();
                cfg.CreateMap<DealerProductCategoryMaster, ADM_DEALER_PRODUCTCATEGORY>();
                cfg.CreateMap<RoleMaster, ADM_ROLE>();
                cfg.CreateMap<RoleMenuMapping, ADM_ROLE_MENU>();
                cfg.CreateMap<RoleMenuPermissionMapping, ADM_ROLEMENU_PERMISSION>();
                // Leaves the ADM_USER_PASSWORD member untouched when a UserMaster is copied onto
                // an ADM_USER. When an existing entity is mapped onto, its current value survives.
                // When a new entity is created, the member keeps its default value. Password data
                // goes through its own UserPasswordMaster map further down.
                cfg.CreateMap<UserMaster, ADM_USER>().ForMember(x => x.ADM_USER_PASSWORD, opt => opt.Ignore());
                cfg.CreateMap<UserAreaMaster, ADM_USER_AREA>();
                cfg.CreateMap<UserTypeMaster, ADM_USER_TYPE>();
                cfg.CreateMap<CityMaster, CM_CITY>();
                cfg.CreateMap<Complaint_HDRMaster, COMPLAINT_HDR>();
                cfg.CreateMap<CountryMaster, CM_COUNTRY>();
                cfg.CreateMap<DepartmentMaster, CM_DEPARTMENT>();
                cfg.CreateMap<DesignationMaster, CM_DESIGNATION>();
                cfg.CreateMap<DistrictMaster, CM_DISTRICT>();
                cfg.CreateMap<EmployeeMaster, CM_EMP>();
                cfg.CreateMap<Employee_Address, CM_EMP_AD>();
                cfg.CreateMap<PartFamilyMaster, CM_PART_FAMILY>();
                cfg.CreateMap<PinMaster, CM_PIN>();
                cfg.CreateMap<ProductCategoryMaster, CM_PRODUCT_CATEGORY>();
                cfg.CreateMap<ProspectTypeMaster, CM_PROSPECT_TYPE>();
                cfg.CreateMap<SegmentMaster, CM_SEGMENT>();
                cfg.CreateMap<StateMaster, CM_STATE>();
                cfg.CreateMap<SubCategoryMaster, CM_SUB_CATEGORY>();
                cfg.CreateMap<TerritoryMaster, CM_TERRITORY>();
                cfg.CreateMap<TerritoryDistrictMaster, CM_TERRITORY_DISTRICT>();
                cfg.CreateMap<ZoneMaster, CM_ZONE>();
                cfg.CreateMap<ZoneStateMaster, CM_ZONE_STATE>();
                cfg.CreateMap<ItemGroupDetailMaster, ITEM_GROUP_DTL>();
                cfg.CreateMap<ItemGroupMaster, ITEM_GROUP_HDR>();
                cfg.CreateMap<Invoice_HDRMaster, INVOICE_HDR>();
                cfg.CreateMap<DealerCategoryMaster, MST_DEALER_CATEGORY>();
                cfg.CreateMap<MenuMaster, MST_MENU>();
                cfg.CreateMap<MenuPermissionMapMaster, MST_MENU_PERMISSION>();
                cfg.CreateMap<PermissionMaster, MST_PERMISSION>();
                cfg.CreateMap<ProductDivisionMaster, MST_PRODUCT_DIVISION>();
                cfg.CreateMap<PartMaster, PA_PART>();
                cfg.CreateMap<PartyGroupDtlMaster, PARTY_GROUP_DTL>();
                cfg.CreateMap<PartyGroupHdrMaster, PARTY_GROUP_HDR>();
                cfg.CreateMap<ProspectAddressMaster, PROSPECT_ADDRESS>();
                cfg.CreateMap<ProspectMaster, PROSPECT_HDR>();
                cfg.CreateMap<ProspectProductCategoryMaster, PROSPECT_PRODUCTCATEGORY>();
                cfg.CreateMap<SchemeHDRMaster, SCHEME_HDR>();
                // Registered in one direction only. Turning a SCHEME_APPLICABLE_ON back into a
                // SchemeApplyMaster relies on the on-demand maps switched on above.
                cfg.CreateMap<SchemeApplyMaster, SCHEME_APPLICABLE_ON>();
                cfg.CreateMap<SchemePartyDetailMaster, SCHEME_DEALER_DTL>();
                cfg.CreateMap<SchemeItemDetailMaster, SCHEME_ITEM_DTL>();
                cfg.CreateMap<SchemeSlabDetailMaster, SCHEME_SLAB_DTL>();
                // Both directions for the sales order pair are registered here. The first region
                // has no PO_HDR entry, so the PO_HDR-to-SalesOrderMaster map exists only because
                // of the line below.
                cfg.CreateMap<SalesOrderMaster, PO_HDR>();
                cfg.CreateMap<PO_HDR, SalesOrderMaster>();
                cfg.CreateMap<CaseTypeMaster, CM_CASETYPE>();
                cfg.CreateMap<CaseType_EmpMappingMaster, CASETYPE_EMP_MAPPING>();
                cfg.CreateMap<ComplaintTypeMaster, CM_COMPLAINTTYPE>();
                cfg.CreateMap<CaseTypeMaster, CM_CASETYPE>();
                cfg.CreateMap<Complaint_HDRMaster, COMPLAINT_HDR>();
                cfg.CreateMap<Complaint_DTLMaster, COMPLAINT_DTL>();
                cfg.CreateMap<ClaimHdrMaster, CLAIM_HDR>();
                cfg.CreateMap<ClaimDtlMaster, CLAIM_DTL>();
                cfg.CreateMap<ClaimReasonMaster, CM_CLAIMREASON>();
                cfg.CreateMap<ClaimReasonSubcategoryMaster, CLAIMREASON_SUBCATEGORY_MAPPPING>();
                cfg.CreateMap<OemMaster, MST_OEM>();
                cfg.CreateMap<UmoMaster, MST_UOM>();
                cfg.CreateMap<VehicleTypeMaster, MST_VEHICLETYPE>();
                cfg.CreateMap<CollectionDtlMaster, COLLECTION_DTL>();
                cfg.CreateMap<CollectionMaster, COLLECTION_HDR>();
                cfg.CreateMap<DepositTypeMaster, MST_DEPOSITTYPE>();
                cfg.CreateMap<PaymentModeMaster, MST_PAYMENTMODE>();
                cfg.CreateMap<Invoice_HDRMaster, INVOICE_HDR>();
                cfg.CreateMap<AccountMaster, CM_ACCOUNT>();
                cfg.CreateMap<TravelModeMaster, CM_TRAVELMODE>();
                cfg.CreateMap<DSR_HDRMaster, DSR_HDR>();
                cfg.CreateMap<DSR_DTLMaster, DSR_DTL>();
                cfg.CreateMap<TravelComponentMaster, MST_TRAVELCOMPONENT>();
                cfg.CreateMap<TravelNormsHDRMaster, TRAVELNORMS_HDR>();
                cfg.CreateMap<TravelNormsDTLMaster, TRAVELNORMS_DTL>();
                cfg.CreateMap<TravelNorms_ModeMapMaster, TRAVELNORMS_MODEMAP>();
                cfg.CreateMap<SAP_DAInfoMaster, SAP_DAINFO_STG>();
                cfg.CreateMap<FieldRoleHIERMaster, MST_FIELDROLE_HIER>();
                cfg.CreateMap<ApprovalHDRMaster, MST_APPROVAL_HDR>();
                cfg.CreateMap<ApprovalFNCMaster, MST_APPROVAL_FNC>();
                cfg.CreateMap<DealerTargetMaster, ADM_DEALER_TARGET>();
                cfg.CreateMap<CategoryDealerTargetMaster, ADM_DEALER_CAT_TARGET>();
                cfg.CreateMap<TravelExpHDRMaster, TRAVEL_EXP_HDR>();
                cfg.CreateMap<TravelExpDetailMaster, TRAVEL_EXP_DETAIL>();
                cfg.CreateMap<TravelOtherMaster, TRAVEL_OTHER>();
                cfg.CreateMap<TravelLodgingMaster, TRAVEL_LODGING>();
                cfg.CreateMap<TravelTiffinMaster, TRAVEL_TIFFIN>();
                // Password records are mapped on their own, separately from the user map that
                // skips ADM_USER_PASSWORD. Code that saves both a user and its password needs to
                // map each of them.
                cfg.CreateMap<UserPasswordMaster, ADM_USER_PASSWORD>();
                cfg.CreateMap<SAP_ErrorMaster, SAP_ERROR>();
                cfg.CreateMap<TravelFareMaster, TRAVEL_FARE>();
                cfg.CreateMap<POSHDRMaster, POS_HDR>();
                cfg.CreateMap<POSDTLMaster, POS_DTL>();
                cfg.CreateMap<POS_Bill_HdrMaster, POS_BILL_HDR>();
                cfg.CreateMap<POS_Bill_DtlMaster, POS_BILL_DTL>();
                cfg.CreateMap<TravelExpApprovalMaster, TRAVEL_EXP_APPROVAL>();
                cfg.CreateMap<TravelExpNormedValMaster, TRAVEL_EXP_NORMANDVALUE>();
                cfg.CreateMap<TravelApprovalHdrMaster, TRAVEL_APPROVAL_HDR>();
                cfg.CreateMap<TravelApprovalDtlMaster, TRAVEL_APPROVAL_DTL>();
                // One direction only. There is no POS_BILL_APPROVAL-to-POSBillApprovalHdr
                // registration, so that direction is built on demand if it is ever requested.
                cfg.CreateMap<POSBillApprovalHdr, POS_BILL_APPROVAL>();
                cfg.CreateMap<EmpAttendanceMaster, EMP_ATTENDANCE>();
                cfg.CreateMap<SmsMailMaster, CM_SMSMAIL_MAIL>();
                cfg.CreateMap<PoCartMaster, PO_CART>();
                // The same business type can also be written out as INVOICE_HDR_OLd. The
                // destination type named in the Map call picks between this map and the
                // Invoice_HDRMaster-to-INVOICE_HDR map.
                cfg.CreateMap<Invoice_HDRMaster, INVOICE_HDR_OLd>();
                cfg.CreateMap<AccountStatementMaster, ACCOUNT_STATEMENT_STG>();
                cfg.CreateMap<SAPInvoiceDetailMaster, SYNC_INVOICE_STG>();
                cfg.CreateMap<MainSegmentMaster, CM_MAINSEGMENT>();
                cfg.CreateMap<DSRPlannedCity, DSR_PLANEDCITIES>();
                cfg.CreateMap<TravelAttechmentMaster, TRAVEL_ATTECHMENT>();

                // Attachment staging rows go back through this map. It pairs with the forward map
                // in the first region, so a round trip of an attachment uses registered maps in
                // both directions.
                cfg.CreateMap<TempComplaintAttatchmentMaster, TEMP_COMPLAINT_ATTATCHMENTS>();
                cfg.CreateMap<AppVersionMaster, MST_APPVERSION>();
                cfg.CreateMap<NotificationMaster, MST_NOTIFICATION>();

                #endregion
            });

            // Returns a mapper bound to the configuration just built. Any map that fails to build
            // surfaces as an exception from the MapperConfiguration constructor or from the first
            // Map call that uses it, and it is not caught here.
            return config.CreateMapper();
        }
    }
}
