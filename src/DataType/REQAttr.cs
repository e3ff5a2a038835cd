/*
 * Pairs an EQAttr_kind with an Int32 value, shown as an expandable node in property grids.
 */
using System;
using System.ComponentModel;

namespace DataType
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class REQAttr
    {
        public EQAttr_kind kind { get; set; }
        public Int32 Value { get; set; }
    }
}
