/*
 * Defines shared data-layer vocabulary. It has an interface for returning the names of the data
 * sources an object uses. It also has enums naming measure aggregates, date parts for dimensions,
 * join kinds and filter conditions.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Data
{
    public interface IXUsedData
    {
        List<string> RetriveUsedDataSourceNames();
    }

    public enum XMeasureFunction
    {
        Sum = 0,
        Count = 1,
        Avg = 2,
        Max = 3,
        Min = 4
    }

    public enum XDimensionFunction
    {
        None = 0,
        Year = 1,
        Month = 2,
        MonthName = 3
    }

    public enum XDataJoinType
    {
        Inner = 0,
        Left = 1,
        Right = 2,
        Cross = 3,
        Full = 4,
    }

    public enum XFilterIdent
    {
        /// <summary>
        /// Object takes the implicit value 0, and the later members count up from it in declared
        /// order.
        /// </summary>
        Object,     
        NumberBetween,
        NumberNotBetween,
        NumberEqualTo,
        NumberNotEqualTo,
        NumberGreaterThan,
        NumberGreaterThanOrEqualTo,
        NumberLessThan,
        NumberLessThanOrEqualTo,
        StringEqualTo,
        StringNotEqualTo,
        StringContaining,
        StringNotContaining,
        StringBeginningWith,
        StringEndingWith,
        StringIsNull,
        StringIsNotNull
    }
}
