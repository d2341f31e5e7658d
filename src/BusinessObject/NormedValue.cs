/*
 * Pairs a key with a norm value and an actual value, both nullable decimals.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class NormedValue
    {
        public string key { get; set; }
        public Nullable<decimal> NormValue { get; set; }
        public Nullable<decimal> ActualValue { get; set; }
    }
}
