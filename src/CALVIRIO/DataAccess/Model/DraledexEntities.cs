using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace DataAccess.Model
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    
    public class DraledexEntities : DbContext
    {
        public DraledexEntities()
            : base("name=DraledexEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<ACCOUNT_STATEMENT_STG> ACCOUNT_STATEMENT_STG { get; set; }
        public virtual DbSet<ADM_DEALER> ADM_DEALER { get; set; }
        public virtual DbSet<ADM_DEALER_ADDRESS> ADM_DEALER_ADDRESS { get; set; }
        public virtual DbSet<ADM_DEALER_CAT_TARGET> ADM_DEALER_CAT_TARGET { get; set; }
        public virtual DbSet<ADM_DEALER_PRODUCTCATEGORY> ADM_DEALER_PRODUCTCATEGORY { get; set; }
        public virtual DbSet<ADM_DEALER_TARGET> ADM_DEALER_TARGET { get; set; }
        public virtual DbSet<ADM_ROLE> ADM_ROLE { get; set; }
        public virtual DbSet<ADM_ROLE_MENU> ADM_ROLE_MENU { get; set; }
        public virtual DbSet<ADM_ROLEMENU_PERMISSION> ADM_ROLEMENU_PERMISSION { get; set; }
        public virtual DbSet<ADM_USER> ADM_USER { get; set; }
        public virtual DbSet<ADM_USER_AREA> ADM_USER_AREA { get; set; }
        public virtual DbSet<ADM_USER_MENU> ADM_USER_MENU { get; set; }
        public virtual DbSet<ADM_USER_PASSWORD> ADM_USER_PASSWORD { get; set; }
        public virtual DbSet<ADM_USER_ROLE> ADM_USER_ROLE { get; set; }
        public virtual DbSet<ADM_USER_TYPE> ADM_USER_TYPE { get; set; }
        public virtual DbSet<ADM_USERMENU_PERMISSION> ADM_USERMENU_PERMISSION { get; set; }
        public virtual DbSet<CASETYPE_EMP_MAPPING> CASETYPE_EMP_MAPPING { get; set; }
        public virtual DbSet<CASETYPE_ZONE_MAPPING> CASETYPE_ZONE_MAPPING { get; set; }
        public virtual DbSet<CLAIM_APPROVAL> CLAIM_APPROVAL { get; set; }
        public virtual DbSet<CLAIM_DTL> CLAIM_DTL { get; set; }
        public virtual DbSet<CLAIM_HDR> CLAIM_HDR { get; set; }
        public virtual DbSet<CLAIMREASON_SUBCATEGORY_MAPPPING> CLAIMREASON_SUBCATEGORY_MAPPPING { get; set; }
        public virtual DbSet<CM_ACCOUNT> CM_ACCOUNT { get; set; }
        public virtual DbSet<CM_AUTOELECTRIC_CATEGORY> CM_AUTOELECTRIC_CATEGORY { get; set; }
        public virtual DbSet<CM_CASETYPE> CM_CASETYPE { get; set; }
        public virtual DbSet<CM_CITY> CM_CITY { get; set; }
        public virtual DbSet<CM_CLAIMREASON> CM_CLAIMREASON { get; set; }
        public virtual DbSet<CM_COMPLAINTTYPE> CM_COMPLAINTTYPE { get; set; }
        public virtual DbSet<CM_COUNTRY> CM_COUNTRY { get; set; }
        public virtual DbSet<CM_DEPARTMENT> CM_DEPARTMENT { get; set; }
        public virtual DbSet<CM_DESIGNATION> CM_DESIGNATION { get; set; }
        public virtual DbSet<CM_DISTRICT> CM_DISTRICT { get; set; }
        public virtual DbSet<CM_DOC_OEM> CM_DOC_OEM { get; set; }
        public virtual DbSet<CM_EMP> CM_EMP { get; set; }
        public virtual DbSet<CM_EMP_AD> CM_EMP_AD { get; set; }
        public virtual DbSet<CM_ORGANIZATION> CM_ORGANIZATION { get; set; }
        public virtual DbSet<CM_PART_FAMILY> CM_PART_FAMILY { get; set; }
        public virtual DbSet<CM_PIN> CM_PIN { get; set; }
        public virtual DbSet<CM_PLANT> CM_PLANT { get; set; }
        public virtual DbSet<CM_PRODUCT_CATEGORY> CM_PRODUCT_CATEGORY { get; set; }
        public virtual DbSet<CM_PROSPECT_TYPE> CM_PROSPECT_TYPE { get; set; }
        public virtual DbSet<CM_SEGMENT> CM_SEGMENT { get; set; }
        public virtual DbSet<CM_SMSMAIL_MAIL> CM_SMSMAIL_MAIL { get; set; }
        public virtual DbSet<CM_STATE> CM_STATE { get; set; }
        public virtual DbSet<CM_SUB_CATEGORY> CM_SUB_CATEGORY { get; set; }
        public virtual DbSet<CM_TERRITORY> CM_TERRITORY { get; set; }
        public virtual DbSet<CM_TERRITORY_DISTRICT> CM_TERRITORY_DISTRICT { get; set; }
        public virtual DbSet<CM_TRAVELMODE> CM_TRAVELMODE { get; set; }
        public virtual DbSet<CM_ZONE> CM_ZONE { get; set; }
        public virtual DbSet<CM_ZONE_STATE> CM_ZONE_STATE { get; set; }
        public virtual DbSet<COLLECTION_DTL> COLLECTION_DTL { get; set; }
        public virtual DbSet<COLLECTION_HDR> COLLECTION_HDR { get; set; }
        public virtual DbSet<COLLECTION_STATUSLOG> COLLECTION_STATUSLOG { get; set; }
        public virtual DbSet<COMPLAINT_APPROVAL> COMPLAINT_APPROVAL { get; set; }
        public virtual DbSet<COMPLAINT_DTL_ATTACHMENT> COMPLAINT_DTL_ATTACHMENT { get; set; }
        public virtual DbSet<DMS_PRODUCT_CATEGORY> DMS_PRODUCT_CATEGORY { get; set; }
        public virtual DbSet<DMS_SAP_SEGMENTMAPPING> DMS_SAP_SEGMENTMAPPING { get; set; }
        public virtual DbSet<DMS_SEGMENT> DMS_SEGMENT { get; set; }
        public virtual DbSet<DSR_HDR> DSR_HDR { get; set; }
        public virtual DbSet<DSR_PLANEDCITIES> DSR_PLANEDCITIES { get; set; }
        public virtual DbSet<EMP_ATTENDANCE> EMP_ATTENDANCE { get; set; }
        public virtual DbSet<FOC_SCHEME_HDR> FOC_SCHEME_HDR { get; set; }
        public virtual DbSet<INVOICE_CR_DEBIT> INVOICE_CR_DEBIT { get; set; }
        public virtual DbSet<INVOICE_DTL> INVOICE_DTL { get; set; }
        public virtual DbSet<INVOICE_DTL_OLD> INVOICE_DTL_OLD { get; set; }
        public virtual DbSet<INVOICE_HDR> INVOICE_HDR { get; set; }
        public virtual DbSet<INVOICE_HDR_OLd> INVOICE_HDR_OLd { get; set; }
        public virtual DbSet<ITEM_GROUP_DTL> ITEM_GROUP_DTL { get; set; }
        public virtual DbSet<ITEM_GROUP_HDR> ITEM_GROUP_HDR { get; set; }
        public virtual DbSet<MST_APPROVAL_FNC> MST_APPROVAL_FNC { get; set; }
        public virtual DbSet<MST_APPROVAL_HDR> MST_APPROVAL_HDR { get; set; }
        public virtual DbSet<MST_CITYCLASS> MST_CITYCLASS { get; set; }
        public virtual DbSet<MST_DAYTYPE> MST_DAYTYPE { get; set; }
        public virtual DbSet<MST_DEALER_CATEGORY> MST_DEALER_CATEGORY { get; set; }
        public virtual DbSet<MST_DEPOSITTYPE> MST_DEPOSITTYPE { get; set; }
        public virtual DbSet<MST_FIELDROLE_HIER> MST_FIELDROLE_HIER { get; set; }
        public virtual DbSet<MST_FINACIALYER> MST_FINACIALYER { get; set; }
        public virtual DbSet<MST_MENU> MST_MENU { get; set; }
        public virtual DbSet<MST_MENU_PERMISSION> MST_MENU_PERMISSION { get; set; }
        public virtual DbSet<MST_OEM> MST_OEM { get; set; }
        public virtual DbSet<MST_PAYMENTMODE> MST_PAYMENTMODE { get; set; }
        public virtual DbSet<MST_PERMISSION> MST_PERMISSION { get; set; }
        public virtual DbSet<MST_PRODUCT_DIVISION> MST_PRODUCT_DIVISION { get; set; }
        public virtual DbSet<MST_TRAVELCOMPONENT> MST_TRAVELCOMPONENT { get; set; }
        public virtual DbSet<MST_UOM> MST_UOM { get; set; }
        public virtual DbSet<MST_VEHICLETYPE> MST_VEHICLETYPE { get; set; }
        public virtual DbSet<PA_PART> PA_PART { get; set; }
        public virtual DbSet<PART_PRICESUPPORT_LOG> PART_PRICESUPPORT_LOG { get; set; }
        public virtual DbSet<PARTY_GROUP_DTL> PARTY_GROUP_DTL { get; set; }
        public virtual DbSet<PARTY_GROUP_HDR> PARTY_GROUP_HDR { get; set; }
        public virtual DbSet<PO_APPLIEDSCHEME> PO_APPLIEDSCHEME { get; set; }
        public virtual DbSet<PO_CART> PO_CART { get; set; }
        public virtual DbSet<PO_DTL> PO_DTL { get; set; }
        public virtual DbSet<PO_HDR> PO_HDR { get; set; }
        public virtual DbSet<PO_SCHEDULE_DTL> PO_SCHEDULE_DTL { get; set; }
        public virtual DbSet<POS_BILL_APPROVAL> POS_BILL_APPROVAL { get; set; }
        public virtual DbSet<POS_BILL_DTL> POS_BILL_DTL { get; set; }
        public virtual DbSet<POS_BILL_HDR> POS_BILL_HDR { get; set; }
        public virtual DbSet<POS_DTL> POS_DTL { get; set; }
        public virtual DbSet<POS_HDR> POS_HDR { get; set; }
        public virtual DbSet<PROSPECT_HDR> PROSPECT_HDR { get; set; }
        public virtual DbSet<PROSPECT_PRODUCTCATEGORY> PROSPECT_PRODUCTCATEGORY { get; set; }
        public virtual DbSet<SAP_DAINFO_STG> SAP_DAINFO_STG { get; set; }
        public virtual DbSet<SAP_DEALER_STG> SAP_DEALER_STG { get; set; }
        public virtual DbSet<SAP_DEALERDISCOUNT_STG> SAP_DEALERDISCOUNT_STG { get; set; }
        public virtual DbSet<SAP_ERROR> SAP_ERROR { get; set; }
        public virtual DbSet<SCHEME_APPLICABLE_ON> SCHEME_APPLICABLE_ON { get; set; }
        public virtual DbSet<SCHEME_DEALER_DTL> SCHEME_DEALER_DTL { get; set; }
        public virtual DbSet<SCHEME_HDR> SCHEME_HDR { get; set; }
        public virtual DbSet<SCHEME_ITEM_DTL> SCHEME_ITEM_DTL { get; set; }
        public virtual DbSet<SCHEME_ITEMGROUP_MAPPING> SCHEME_ITEMGROUP_MAPPING { get; set; }
        public virtual DbSet<SCHEME_PARTYGROUP_MAPPING> SCHEME_PARTYGROUP_MAPPING { get; set; }
        public virtual DbSet<SCHEME_SLAB_DTL> SCHEME_SLAB_DTL { get; set; }
        public virtual DbSet<SCHEME_STATUSLOG> SCHEME_STATUSLOG { get; set; }
        public virtual DbSet<SYNC_INVOICE_STG> SYNC_INVOICE_STG { get; set; }
        public virtual DbSet<SYNC_PART_STG> SYNC_PART_STG { get; set; }
        public virtual DbSet<TRAVEL_APPROVAL_DTL> TRAVEL_APPROVAL_DTL { get; set; }
        public virtual DbSet<TRAVEL_APPROVAL_HDR> TRAVEL_APPROVAL_HDR { get; set; }
        public virtual DbSet<TRAVEL_ATTECHMENT> TRAVEL_ATTECHMENT { get; set; }
        public virtual DbSet<TRAVEL_EXP_APPROVAL> TRAVEL_EXP_APPROVAL { get; set; }
        public virtual DbSet<TRAVEL_EXP_DETAIL> TRAVEL_EXP_DETAIL { get; set; }
        public virtual DbSet<TRAVEL_EXP_HDR> TRAVEL_EXP_HDR { get; set; }
        public virtual DbSet<TRAVEL_EXP_NORMANDVALUE> TRAVEL_EXP_NORMANDVALUE { get; set; }
        public virtual DbSet<TRAVEL_FARE> TRAVEL_FARE { get; set; }
        public virtual DbSet<TRAVEL_LODGING> TRAVEL_LODGING { get; set; }
        public virtual DbSet<TRAVEL_OTHER> TRAVEL_OTHER { get; set; }
        public virtual DbSet<TRAVEL_OTHER_DTL> TRAVEL_OTHER_DTL { get; set; }
        public virtual DbSet<TRAVEL_TIFFIN> TRAVEL_TIFFIN { get; set; }
        public virtual DbSet<TRAVELNORMS_DTL> TRAVELNORMS_DTL { get; set; }
        public virtual DbSet<TRAVELNORMS_HDR> TRAVELNORMS_HDR { get; set; }
        public virtual DbSet<TRAVELNORMS_MODEMAP> TRAVELNORMS_MODEMAP { get; set; }
        public virtual DbSet<USER_LAT_LONG> USER_LAT_LONG { get; set; }
        public virtual DbSet<ADM_USER_AREA_LOG> ADM_USER_AREA_LOG { get; set; }
        public virtual DbSet<ADM_USER_LOG> ADM_USER_LOG { get; set; }
        public virtual DbSet<CASETYPE_EMP_MAPPING_LOG> CASETYPE_EMP_MAPPING_LOG { get; set; }
        public virtual DbSet<CASETYPE_ZONE_MAPPING_LOG> CASETYPE_ZONE_MAPPING_LOG { get; set; }
        public virtual DbSet<CM_CASETYPE_LOG> CM_CASETYPE_LOG { get; set; }
        public virtual DbSet<CM_EMP_LOG> CM_EMP_LOG { get; set; }
        public virtual DbSet<CM_MAINSEGMENT> CM_MAINSEGMENT { get; set; }
        public virtual DbSet<CM_SMSMAIL_EVENT_MST> CM_SMSMAIL_EVENT_MST { get; set; }
        public virtual DbSet<CM_SMSMAIL_FORMAT_MST> CM_SMSMAIL_FORMAT_MST { get; set; }
        public virtual DbSet<COLLECTION_STG> COLLECTION_STG { get; set; }
        public virtual DbSet<FOC_DEALER_GROUP> FOC_DEALER_GROUP { get; set; }
        public virtual DbSet<FOC_DEALER_GROUP_LOG> FOC_DEALER_GROUP_LOG { get; set; }
        public virtual DbSet<FOC_DEALER_MAPPING> FOC_DEALER_MAPPING { get; set; }
        public virtual DbSet<FOC_DEALER_MAPPING_LOG> FOC_DEALER_MAPPING_LOG { get; set; }
        public virtual DbSet<FOC_PART_DTL> FOC_PART_DTL { get; set; }
        public virtual DbSet<FOC_PART_DTL_LOG> FOC_PART_DTL_LOG { get; set; }
        public virtual DbSet<FOC_PART_MAPPING> FOC_PART_MAPPING { get; set; }
        public virtual DbSet<FOC_PART_MAPPING_LOG> FOC_PART_MAPPING_LOG { get; set; }
        public virtual DbSet<FOC_SCHEME_DTL> FOC_SCHEME_DTL { get; set; }
        public virtual DbSet<FOC_SCHEME_DTL_LOG> FOC_SCHEME_DTL_LOG { get; set; }
        public virtual DbSet<FOC_SCHEME_HDR_LOG> FOC_SCHEME_HDR_LOG { get; set; }
        public virtual DbSet<FOC_SCHEME_STATUSLOG> FOC_SCHEME_STATUSLOG { get; set; }
        public virtual DbSet<OUTSTANDING_STG> OUTSTANDING_STG { get; set; }
        public virtual DbSet<PA_PART_LOG> PA_PART_LOG { get; set; }
        public virtual DbSet<PROSPECT_ADDRESS_LOG> PROSPECT_ADDRESS_LOG { get; set; }
        public virtual DbSet<PROSPECT_HDR_LOG> PROSPECT_HDR_LOG { get; set; }
        public virtual DbSet<SCHEME_HDR_LOG> SCHEME_HDR_LOG { get; set; }
        public virtual DbSet<SCHEME_ITEM_DTL_LOG> SCHEME_ITEM_DTL_LOG { get; set; }
        public virtual DbSet<SCHEME_SLAB_DTL_LOG> SCHEME_SLAB_DTL_LOG { get; set; }
        public virtual DbSet<SYS_LOOKUP> SYS_LOOKUP { get; set; }
        public virtual DbSet<sysdiagram> sysdiagrams { get; set; }
        public virtual DbSet<TRAVEL_OTHER_TEMP> TRAVEL_OTHER_TEMP { get; set; }
        public virtual DbSet<PROSPECT_ADDRESS> PROSPECT_ADDRESS { get; set; }
        public virtual DbSet<TEMP_COMPLAINT_ATTATCHMENTS> TEMP_COMPLAINT_ATTATCHMENTS { get; set; }
        public virtual DbSet<MST_APPVERSION> MST_APPVERSION { get; set; }
        public virtual DbSet<MST_NOTIFICATION> MST_NOTIFICATION { get; set; }
        public virtual DbSet<DSR_DTL> DSR_DTL { get; set; }
        public virtual DbSet<MST_MARKETVISITTYPE> MST_MARKETVISITTYPE { get; set; }
        public virtual DbSet<COMPLAINT_DTL> COMPLAINT_DTL { get; set; }
        public virtual DbSet<COMPLAINT_HDR> COMPLAINT_HDR { get; set; }
    }
}
