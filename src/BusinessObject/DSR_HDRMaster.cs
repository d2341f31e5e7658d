/*
 * Holds the header of one plan: code, date, day type, creator, approver, status, approval flag,
 * remarks, plant and employee, with audit fields.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class DSR_HDRMaster
    {
        /// <summary>
        /// PLANID reads 0 until set, and DSR_DTLMaster and DSRPlannedCity carry ints of the same
        /// name.
        /// </summary>
        public int PLANID { get; set; }
        public string PLANCODE { get; set; }
        public Nullable<System.DateTime> PLANDATE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
        public Nullable<int> DAYTYPEID { get; set; }
        /// <summary>
        /// CREATERID and EMP_ID are separate nullable ints.
        /// </summary>
        public Nullable<int> CREATERID { get; set; }
        public Nullable<int> APPROVALID { get; set; }
        public Nullable<int> STATUS { get; set; }
        public string IS_APPROVED { get; set; }
        public string REMARKS { get; set; }
        public Nullable<int> PLANTID { get; set; }
        public Nullable<int> EMP_ID { get; set; }
    }
}
