/*
 * Entity Framework 6 context for the data-access layer. It opens the database named by the
 * DraledexEntities connection string and exposes one DbSet per mapped table. Before first use,
 * OnModelCreating shapes the model: it keeps table names equal to class names, makes the first
 * reflected property of each entity its key, wires the foreign keys and navigation pairs that EF's
 * conventions cannot work out alone, and drops numbered duplicate navigation properties. The
 * entity classes in this namespace only carry columns and navigation properties. Their keys and
 * most of their relationships come from here, so changing an entity's property order or navigation
 * names means revisiting this method.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace DataAccess.Model
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    
    /// <summary>
    /// Each instance tracks the entities it loads or is given until SaveChanges is called, and
    /// DbContext is not thread-safe, so use one instance per unit of work. When the context is
    /// constructed, EF assigns a set to each public virtual DbSet property below.
    /// </summary>
    public class DraledexEntities : DbContext
    {
        /// <summary>
        /// The name= form makes EF look up a connection string called DraledexEntities in the
        /// application's configuration and throw if it is missing. Without it, EF would build a
        /// database name by convention.
        /// </summary>
        public DraledexEntities()
            : base("name=DraledexEntities")
        {
        }
    
        /// <summary>
        /// EF calls this once per context type per application domain, when the model is first
        /// needed, and caches the result. Every instance shares that model, and edits here take
        /// effect only on the next start.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would map each class to a pluralised table name. With it removed,
            // the table name equals the class name, so INVOICE_HDR reads and writes the
            // INVOICE_HDR table.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            // Types() applies to every entity type in the model, and the key is whatever
            // GetProperties returns first, which in practice is the first declared property. For
            // example, the key is INVOICE_ID on INVOICE_HDR, ITEMGRPDTL_ID on ITEM_GROUP_DTL and
            // AH_ID on MST_APPROVAL_HDR. This replaces the Id-naming convention, so moving another
            // property to the top of an entity changes its key and no entity gets a composite key.
            // A class with no public properties makes the [0] index throw while the model is
            // built.
            modelBuilder.Types().Configure(t => t.HasKey(t.ClrType.GetProperties()[0].Name));

            // Relationships whose foreign key no convention finds, or that run twice between two classes.
            modelBuilder.Entity<ADM_DEALER>().HasOptional(d => d.CM_EMP).WithMany(p => p.ADM_DEALER).HasForeignKey(d => d.SALESPERSON_ID);
            // CM_EMP, CM_EMP1 and CM_EMP2 are three separate dealer-to-employee links, through
            // SALESPERSON_ID, BRANCHHEAD_ID and REGIONALHEAD_ID. Each is paired with its own
            // inverse collection on CM_EMP (ADM_DEALER, ADM_DEALER1, ADM_DEALER2), because EF
            // cannot match several navigations between the same two types by itself. HasOptional
            // needs a nullable foreign key property, and null means no employee is linked.
            modelBuilder.Entity<ADM_DEALER>().HasOptional(d => d.CM_EMP1).WithMany(p => p.ADM_DEALER1).HasForeignKey(d => d.BRANCHHEAD_ID);
            modelBuilder.Entity<ADM_DEALER>().HasOptional(d => d.CM_EMP2).WithMany(p => p.ADM_DEALER2).HasForeignKey(d => d.REGIONALHEAD_ID);
            modelBuilder.Entity<ADM_DEALER>().HasOptional(d => d.CM_PRODUCT_CATEGORY).WithMany(p => p.ADM_DEALER).HasForeignKey(d => d.DEALERCATEGORY_ID);
            // An optional link leaves the dependent row valid with a null key, here DEALERID on
            // ADM_DEALER_TARGET. Under EF's default conventions, deleting the principal does not
            // cascade to such rows.
            modelBuilder.Entity<ADM_DEALER_TARGET>().HasOptional(d => d.ADM_DEALER).WithMany(p => p.ADM_DEALER_TARGET).HasForeignKey(d => d.DEALERID);
            // HasRequired pairs with a non-nullable key, so every ADM_USERMENU_PERMISSION row
            // points at one MST_PERMISSION. EF's default cascade-delete convention, which this
            // class does not remove, applies to required links like this one. The duplicate
            // navigations MST_PERMISSION1 and ADM_USERMENU_PERMISSION1 are ignored further down.
            modelBuilder.Entity<ADM_USERMENU_PERMISSION>().HasRequired(d => d.MST_PERMISSION).WithMany(p => p.ADM_USERMENU_PERMISSION).HasForeignKey(d => d.PERMISSION_ID);
            // ADM_USER_MENU is a link row that needs both a user and a menu. ADM_USER1 and
            // MST_MENU1 on it, and ADM_USER_MENU1 on each principal, are ignored below, so only
            // these two relationships are mapped.
            modelBuilder.Entity<ADM_USER_MENU>().HasRequired(d => d.ADM_USER).WithMany(p => p.ADM_USER_MENU).HasForeignKey(d => d.USER_ID);
            modelBuilder.Entity<ADM_USER_MENU>().HasRequired(d => d.MST_MENU).WithMany(p => p.ADM_USER_MENU).HasForeignKey(d => d.MENU_ID);
            modelBuilder.Entity<ADM_USER_PASSWORD>().HasOptional(d => d.ADM_USER).WithMany(p => p.ADM_USER_PASSWORD).HasForeignKey(d => d.USERID);
            // Users and roles are joined through ADM_USER_ROLE as an entity of its own rather than
            // an EF many-to-many mapping. Roles are therefore granted or removed by adding or
            // deleting these rows. Both ends are required.
            modelBuilder.Entity<ADM_USER_ROLE>().HasRequired(d => d.ADM_ROLE).WithMany(p => p.ADM_USER_ROLE).HasForeignKey(d => d.ROLE_ID);
            modelBuilder.Entity<ADM_USER_ROLE>().HasRequired(d => d.ADM_USER).WithMany(p => p.ADM_USER_ROLE).HasForeignKey(d => d.USER_ID);
            modelBuilder.Entity<CASETYPE_ZONE_MAPPING>().HasOptional(d => d.CM_ZONE).WithMany(p => p.CASETYPE_ZONE_MAPPING).HasForeignKey(d => d.ZONEID);
            // Each of the three keys (DEALERID, PLANTID, PROSPECTID) is nullable independently. A
            // claim can carry any combination of a dealer, a plant and a prospect, including none.
            modelBuilder.Entity<CLAIM_HDR>().HasOptional(d => d.ADM_DEALER).WithMany(p => p.CLAIM_HDR).HasForeignKey(d => d.DEALERID);
            modelBuilder.Entity<CLAIM_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.CLAIM_HDR).HasForeignKey(d => d.PLANTID);
            modelBuilder.Entity<CLAIM_HDR>().HasOptional(d => d.PROSPECT_HDR).WithMany(p => p.CLAIM_HDR).HasForeignKey(d => d.PROSPECTID);
            // This link works together with the Ignore calls on INVOICE_HDR1 and COLLECTION_DTL1
            // further down, so INVOICEID is the only link mapped between a collection line and an
            // invoice. The set that INVOICE_HDR's constructor puts into COLLECTION_DTL1 is never
            // filled or saved by EF.
            modelBuilder.Entity<COLLECTION_DTL>().HasOptional(d => d.INVOICE_HDR).WithMany(p => p.COLLECTION_DTL).HasForeignKey(d => d.INVOICEID);
            modelBuilder.Entity<COLLECTION_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.COLLECTION_HDR).HasForeignKey(d => d.PLANTID);
            // APPROVALID is required and FOLLOWUPID is optional, and both point at CM_EMP. The
            // suffix 1 on CM_EMP1 and COMPLAINT_APPROVAL1 ties the second pair together, so
            // renaming either property means updating this line.
            modelBuilder.Entity<COMPLAINT_APPROVAL>().HasRequired(d => d.CM_EMP).WithMany(p => p.COMPLAINT_APPROVAL).HasForeignKey(d => d.APPROVALID);
            modelBuilder.Entity<COMPLAINT_APPROVAL>().HasOptional(d => d.CM_EMP1).WithMany(p => p.COMPLAINT_APPROVAL1).HasForeignKey(d => d.FOLLOWUPID);
            modelBuilder.Entity<COMPLAINT_DTL>().HasRequired(d => d.PA_PART).WithMany(p => p.COMPLAINT_DTL).HasForeignKey(d => d.PARTID);
            modelBuilder.Entity<COMPLAINT_HDR>().HasOptional(d => d.ADM_DEALER).WithMany(p => p.COMPLAINT_HDR).HasForeignKey(d => d.DEALERID);
            modelBuilder.Entity<COMPLAINT_HDR>().HasOptional(d => d.CM_CITY).WithMany(p => p.COMPLAINT_HDR).HasForeignKey(d => d.CITYID);
            modelBuilder.Entity<COMPLAINT_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.COMPLAINT_HDR).HasForeignKey(d => d.PLANTID);
            modelBuilder.Entity<COMPLAINT_HDR>().HasOptional(d => d.PROSPECT_HDR).WithMany(p => p.COMPLAINT_HDR).HasForeignKey(d => d.PROSPECTID);
            modelBuilder.Entity<DSR_DTL>().HasOptional(d => d.CM_CITY).WithMany(p => p.DSR_DTL).HasForeignKey(d => d.CITYID);
            modelBuilder.Entity<DSR_DTL>().HasOptional(d => d.CM_PROSPECT_TYPE).WithMany(p => p.DSR_DTL).HasForeignKey(d => d.PROSPECTTYPEID);
            modelBuilder.Entity<DSR_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.DSR_HDR).HasForeignKey(d => d.PLANTID);
            // Unlike the optional CITYID on DSR_DTL above, a DSR_PLANEDCITIES row must name a
            // city.
            modelBuilder.Entity<DSR_PLANEDCITIES>().HasRequired(d => d.CM_CITY).WithMany(p => p.DSR_PLANEDCITIES).HasForeignKey(d => d.CITYID);
            // FOC_PART_DTL refers to PA_PART twice, through MAINPARTID and FOCPARTID. Each foreign
            // key is therefore named explicitly and matched to its own collection on PA_PART,
            // FOC_PART_DTL and FOC_PART_DTL1.
            modelBuilder.Entity<FOC_PART_DTL>().HasRequired(d => d.PA_PART).WithMany(p => p.FOC_PART_DTL).HasForeignKey(d => d.MAINPARTID);
            modelBuilder.Entity<FOC_PART_DTL>().HasRequired(d => d.PA_PART1).WithMany(p => p.FOC_PART_DTL1).HasForeignKey(d => d.FOCPARTID);
            modelBuilder.Entity<FOC_PART_DTL>().HasRequired(d => d.PO_HDR).WithMany(p => p.FOC_PART_DTL).HasForeignKey(d => d.POHDRID);
            modelBuilder.Entity<FOC_PART_MAPPING>().HasOptional(d => d.PA_PART).WithMany(p => p.FOC_PART_MAPPING).HasForeignKey(d => d.FOCPARTID);
            modelBuilder.Entity<FOC_SCHEME_DTL>().HasOptional(d => d.PA_PART).WithMany(p => p.FOC_SCHEME_DTL).HasForeignKey(d => d.PARTID);
            modelBuilder.Entity<INVOICE_DTL>().HasOptional(d => d.PA_PART).WithMany(p => p.INVOICE_DTL).HasForeignKey(d => d.PARTID);
            // INVOICE_HDR.DEALERID is an int that cannot be null, which is what HasRequired needs
            // here. The model treats every invoice as belonging to exactly one dealer, with
            // ADM_DEALER.INVOICE_HDR as the inverse.
            modelBuilder.Entity<INVOICE_HDR>().HasRequired(d => d.ADM_DEALER).WithMany(p => p.INVOICE_HDR).HasForeignKey(d => d.DEALERID);
            modelBuilder.Entity<PARTY_GROUP_DTL>().HasOptional(d => d.PARTY_GROUP_HDR).WithMany(p => p.PARTY_GROUP_DTL).HasForeignKey(d => d.PARTYGRPHDR_ID);
            // Three POS bill types point at ADM_USER through differently named keys. Approval
            // (APPROVEDBYID) and receipt (RECIVEDBYID) are required, while the header's creator
            // (CREATORID) is optional.
            modelBuilder.Entity<POS_BILL_APPROVAL>().HasRequired(d => d.ADM_USER).WithMany(p => p.POS_BILL_APPROVAL).HasForeignKey(d => d.APPROVEDBYID);
            modelBuilder.Entity<POS_BILL_DTL>().HasRequired(d => d.ADM_USER).WithMany(p => p.POS_BILL_DTL).HasForeignKey(d => d.RECIVEDBYID);
            modelBuilder.Entity<POS_BILL_DTL>().HasOptional(d => d.POS_BILL_HDR).WithMany(p => p.POS_BILL_DTL).HasForeignKey(d => d.POSBILLHDR_ID);
            modelBuilder.Entity<POS_BILL_HDR>().HasOptional(d => d.ADM_USER).WithMany(p => p.POS_BILL_HDR).HasForeignKey(d => d.CREATORID);
            modelBuilder.Entity<POS_BILL_HDR>().HasOptional(d => d.CM_EMP).WithMany(p => p.POS_BILL_HDR).HasForeignKey(d => d.EMPID);
            modelBuilder.Entity<POS_BILL_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.POS_BILL_HDR).HasForeignKey(d => d.PLANTID);
            modelBuilder.Entity<POS_BILL_HDR>().HasOptional(d => d.MST_FINACIALYER).WithMany(p => p.POS_BILL_HDR).HasForeignKey(d => d.FINANCIALYEARID);
            modelBuilder.Entity<POS_DTL>().HasOptional(d => d.POS_HDR).WithMany(p => p.POS_DTL).HasForeignKey(d => d.POS_ID);
            modelBuilder.Entity<POS_HDR>().HasOptional(d => d.CM_EMP).WithMany(p => p.POS_HDR).HasForeignKey(d => d.EMPID);
            modelBuilder.Entity<POS_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.POS_HDR).HasForeignKey(d => d.PLANTID);
            modelBuilder.Entity<PO_CART>().HasOptional(d => d.ADM_USER).WithMany(p => p.PO_CART).HasForeignKey(d => d.USERID);
            modelBuilder.Entity<PO_CART>().HasOptional(d => d.CM_PROSPECT_TYPE).WithMany(p => p.PO_CART).HasForeignKey(d => d.CUSTOMERTYPEID);
            modelBuilder.Entity<PO_CART>().HasOptional(d => d.PA_PART).WithMany(p => p.PO_CART).HasForeignKey(d => d.PARTID);
            modelBuilder.Entity<PO_HDR>().HasOptional(d => d.CM_PROSPECT_TYPE).WithMany(p => p.PO_HDR).HasForeignKey(d => d.PROSPECT_TYPE_ID);
            // This is the same three-role employee pattern as on ADM_DEALER, with inverse
            // collections PROSPECT_HDR, PROSPECT_HDR1 and PROSPECT_HDR2 on CM_EMP.
            modelBuilder.Entity<PROSPECT_HDR>().HasOptional(d => d.CM_EMP).WithMany(p => p.PROSPECT_HDR).HasForeignKey(d => d.SALESPERSON_ID);
            modelBuilder.Entity<PROSPECT_HDR>().HasOptional(d => d.CM_EMP1).WithMany(p => p.PROSPECT_HDR1).HasForeignKey(d => d.BRANCHHEAD_ID);
            modelBuilder.Entity<PROSPECT_HDR>().HasOptional(d => d.CM_EMP2).WithMany(p => p.PROSPECT_HDR2).HasForeignKey(d => d.REGIONALHEAD_ID);
            modelBuilder.Entity<PROSPECT_PRODUCTCATEGORY>().HasOptional(d => d.CM_PRODUCT_CATEGORY).WithMany(p => p.PROSPECT_PRODUCTCATEGORY).HasForeignKey(d => d.PRODUCTCATEGORY_ID);
            modelBuilder.Entity<SCHEME_DEALER_DTL>().HasRequired(d => d.ADM_DEALER).WithMany(p => p.SCHEME_DEALER_DTL).HasForeignKey(d => d.DEALERID);
            modelBuilder.Entity<SCHEME_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.SCHEME_HDR).HasForeignKey(d => d.PLANTID);
            modelBuilder.Entity<SCHEME_PARTYGROUP_MAPPING>().HasRequired(d => d.PARTY_GROUP_HDR).WithMany(p => p.SCHEME_PARTYGROUP_MAPPING).HasForeignKey(d => d.PARTYGROUP_ID);
            modelBuilder.Entity<TRAVELNORMS_DTL>().HasOptional(d => d.MST_CITYCLASS).WithMany(p => p.TRAVELNORMS_DTL).HasForeignKey(d => d.CITYCLASSID);
            modelBuilder.Entity<TRAVEL_EXP_HDR>().HasOptional(d => d.CM_PLANT).WithMany(p => p.TRAVEL_EXP_HDR).HasForeignKey(d => d.PLANTID);
            modelBuilder.Entity<TRAVEL_LODGING>().HasOptional(d => d.CM_CITY).WithMany(p => p.TRAVEL_LODGING).HasForeignKey(d => d.CITYID);
            // Ignore takes a navigation property out of the model: EF maps no column or
            // relationship for it and neither loads nor saves it, though the property stays on the
            // class. Without these calls, EF would try to infer further relationships from the
            // numbered duplicates.
            modelBuilder.Entity<ADM_DEALER_ADDRESS>().Ignore(d => d.ADM_DEALER_ADDRESS1);
            modelBuilder.Entity<ADM_DEALER_ADDRESS>().Ignore(d => d.ADM_DEALER_ADDRESS2);
            modelBuilder.Entity<ADM_USER>().Ignore(d => d.ADM_USER1);
            modelBuilder.Entity<ADM_USER>().Ignore(d => d.ADM_USER2);
            modelBuilder.Entity<COLLECTION_HDR>().Ignore(d => d.COLLECTION_HDR1);
            modelBuilder.Entity<COLLECTION_HDR>().Ignore(d => d.COLLECTION_HDR2);
            // These Ignore calls come in pairs, one on each end; MST_PERMISSION1 here matches
            // ADM_USERMENU_PERMISSION1 on MST_PERMISSION. Leaving one end mapped would give EF a
            // navigation with no partner to infer a relationship for.
            modelBuilder.Entity<ADM_USERMENU_PERMISSION>().Ignore(d => d.MST_PERMISSION1);
            modelBuilder.Entity<MST_PERMISSION>().Ignore(d => d.ADM_USERMENU_PERMISSION1);
            modelBuilder.Entity<ADM_USER_MENU>().Ignore(d => d.ADM_USER1);
            modelBuilder.Entity<ADM_USER>().Ignore(d => d.ADM_USER_MENU1);
            modelBuilder.Entity<ADM_USER_MENU>().Ignore(d => d.MST_MENU1);
            modelBuilder.Entity<MST_MENU>().Ignore(d => d.ADM_USER_MENU1);
            modelBuilder.Entity<ADM_USER_ROLE>().Ignore(d => d.ADM_ROLE1);
            modelBuilder.Entity<ADM_ROLE>().Ignore(d => d.ADM_USER_ROLE1);
            modelBuilder.Entity<ADM_USER_ROLE>().Ignore(d => d.ADM_USER1);
            modelBuilder.Entity<ADM_USER>().Ignore(d => d.ADM_USER_ROLE1);
            modelBuilder.Entity<ADM_USER_ROLE>().Ignore(d => d.ADM_USER2);
            modelBuilder.Entity<ADM_USER>().Ignore(d => d.ADM_USER_ROLE2);
            modelBuilder.Entity<COLLECTION_DTL>().Ignore(d => d.INVOICE_HDR1);
            modelBuilder.Entity<INVOICE_HDR>().Ignore(d => d.COLLECTION_DTL1);
            modelBuilder.Entity<PARTY_GROUP_DTL>().Ignore(d => d.PARTY_GROUP_HDR1);
            modelBuilder.Entity<PARTY_GROUP_HDR>().Ignore(d => d.PARTY_GROUP_DTL1);
            // CM_PRODUCT_CATEGORY1 and PROSPECT_PRODUCTCATEGORY1 mirror the PRODUCTCATEGORY_ID
            // link configured above, which stays the only one mapped between these two types.
            modelBuilder.Entity<PROSPECT_PRODUCTCATEGORY>().Ignore(d => d.CM_PRODUCT_CATEGORY1);
            modelBuilder.Entity<CM_PRODUCT_CATEGORY>().Ignore(d => d.PROSPECT_PRODUCTCATEGORY1);
        }
    
        /// <summary>
        /// Each set maps its class to the table of the same name, because pluralization is off, and
        /// its key is the class's first property. Entity types reachable only through navigations
        /// of these classes would also enter the model.
        /// </summary>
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
        /// <summary>
        /// INVOICE_HDR_OLd has no navigation properties, so the model links it neither to dealers
        /// nor to INVOICE_HDR. It is queried as a table of its own.
        /// </summary>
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
