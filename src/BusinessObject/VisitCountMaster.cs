/*
 * Counts visits for one PLANDATE as plain ints that default to 0. Nothing here ties TOTALVISIT to
 * the other counts.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class VisitCountMaster
    {
        public Nullable<System.DateTime> PLANDATE { get; set; }
        public int TOTALVISIT { get; set; }
        public int PLANNEDVISIT { get; set; }
        public int UNPLANNEDVISIT { get; set; }
        public int COMPLETEDVISIT { get; set; }
    }
}
