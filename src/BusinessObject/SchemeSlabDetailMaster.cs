/*
 * Holds one slab of a scheme: a required minimum quantity, an optional minimum item count, an
 * X_FACTOR string and a nullable DISCOUNT_RATE_OR_QTY value, plus remarks and audit fields;
 * SCHEME_ID is nullable here, unlike in the other scheme detail types.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class SchemeSlabDetailMaster
    {
        public int SCHEME_SLB_DTL_ID { get; set; }
        public Nullable<int> SCHEME_ID { get; set; }
        public int MIN_QTY { get; set; }
        public Nullable<int> MIN_ITEM { get; set; }
        public string X_FACTOR { get; set; }
        public Nullable<decimal> DISCOUNT_RATE_OR_QTY { get; set; }
        public string REMARKS { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDON { get; set; }
        public string MODIFYBY { get; set; }
        public Nullable<System.DateTime> MODIFYON { get; set; }
    }
}
