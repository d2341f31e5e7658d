/*
 * Describes an employee: code, name, optional department, designation and plant ids, the EMAIL,
 * MOBILENUMBER, BANKACNO, PFNO and PANNO strings, a flag and stamps, and eleven collections of
 * related rows. Several collections share an element type: three of ADM_DEALER, two of
 * COMPLAINT_APPROVAL and three of PROSPECT_HDR, with each set kept apart by a numeric suffix.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_EMP
    {
        /// <summary>
        /// The constructor gives each of the eleven collections its own empty HashSet. ADM_DEALER,
        /// ADM_DEALER1 and ADM_DEALER2 are distinct sets, so adding a dealer to one leaves the
        /// others unchanged.
        /// </summary>
        public CM_EMP()
        {
            this.CM_EMP_AD = new HashSet<CM_EMP_AD>();
            this.ADM_DEALER = new HashSet<ADM_DEALER>();
            this.ADM_DEALER1 = new HashSet<ADM_DEALER>();
            this.ADM_DEALER2 = new HashSet<ADM_DEALER>();
            this.COMPLAINT_APPROVAL = new HashSet<COMPLAINT_APPROVAL>();
            this.COMPLAINT_APPROVAL1 = new HashSet<COMPLAINT_APPROVAL>();
            this.POS_BILL_HDR = new HashSet<POS_BILL_HDR>();
            this.POS_HDR = new HashSet<POS_HDR>();
            this.PROSPECT_HDR = new HashSet<PROSPECT_HDR>();
            this.PROSPECT_HDR1 = new HashSet<PROSPECT_HDR>();
            this.PROSPECT_HDR2 = new HashSet<PROSPECT_HDR>();
        }
    
        public int EMP_ID { get; set; }
        public string EMPCODE { get; set; }
        public string EMPNAME { get; set; }
        /// <summary>
        /// DEPARTMENT_ID, DESIGNATION_ID and PLANT_ID are nullable ints with no matching reference
        /// properties here, so reaching the related rows is left to the caller, by id.
        /// </summary>
        public Nullable<int> DEPARTMENT_ID { get; set; }
        public Nullable<int> DESIGNATION_ID { get; set; }
        public Nullable<int> PLANT_ID { get; set; }
        public string EMAIL { get; set; }
        public string MOBILENUMBER { get; set; }
        public string BANKACNO { get; set; }
        public string PFNO { get; set; }
        public string PANNO { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    
        public virtual ICollection<ADM_DEALER> ADM_DEALER { get; set; }
        public virtual ICollection<ADM_DEALER> ADM_DEALER1 { get; set; }
        public virtual ICollection<ADM_DEALER> ADM_DEALER2 { get; set; }
        public virtual ICollection<COMPLAINT_APPROVAL> COMPLAINT_APPROVAL { get; set; }
        public virtual ICollection<COMPLAINT_APPROVAL> COMPLAINT_APPROVAL1 { get; set; }
        public virtual ICollection<POS_BILL_HDR> POS_BILL_HDR { get; set; }
        public virtual ICollection<POS_HDR> POS_HDR { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR1 { get; set; }
        public virtual ICollection<PROSPECT_HDR> PROSPECT_HDR2 { get; set; }
        public virtual ICollection<CM_EMP_AD> CM_EMP_AD { get; set; }
    }
}
