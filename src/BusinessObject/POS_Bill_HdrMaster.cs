/*
 * Holds a POS bill header with code, reference date, employee, financial year, creator, remarks,
 * attachment, plant and audit fields. Approval records refer to it through POSBILLHDRID.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class POS_Bill_HdrMaster
    {
        public int POSBILLHDRID { get; set; }
        public string POSBILLCODE { get; set; }
        public Nullable<System.DateTime> REFDATE { get; set; }
        public Nullable<int> EMPID { get; set; }
        public Nullable<int> FINANCIALYEARID { get; set; }
        public string REMARKS { get; set; }
        /// <summary>
        /// A nullable int beside the text CREATEDBY, so the creator is recorded in two forms.
        /// </summary>
        public Nullable<int> CREATORID { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        /// <summary>
        /// The attachment is held as a single string value.
        /// </summary>
        public string ATTACHMENT { get; set; }
        public Nullable<int> PLANTID { get; set; }
    }
}
