/*
 * Describes a grouping field: a column of a data source plus an optional function that maps a date
 * to its year, month number or month name. Type reports the type of values after the function, and
 * GetValue applies the function. Name and ToString give a label such as Month(Date).
 * Equals(XDimensionField) and GetHashCode both use all four properties.
 */
using System;

namespace Stimulsoft.Report.Data
{
    #region XFunction
    public class XDimensionField
    {
                
        public string DataSource { get; set; }
        public string DataColumn { get; set; }
        public Type DataType { get; set; }
        public XDimensionFunction Function { get; set; }

        public string Name
        {
            get
            {
                if (Function != XDimensionFunction.None)
                    return this.ToString();
                else
                    return DataColumn;
            }
        }

        /// <summary>
        /// Function None keeps the column's own type; Year and Month give int, and MonthName gives
        /// string. XObjectComparer then uses this type to choose how to compare. Any other function
        /// throws.
        /// </summary>
        public Type Type
        {
            get
            {
                switch (Function)
                {
                    case XDimensionFunction.None:
                        return DataType;
                    case XDimensionFunction.Year:
                        return typeof(int);
                    case XDimensionFunction.Month:
                        return typeof(int);
                    case XDimensionFunction.MonthName:
                        return typeof(string);
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        public object GetValue(object value)
        {
            switch (Function)
            {
                case XDimensionFunction.None:
                    return value;
                case XDimensionFunction.Year:
                    // Values that are not DateTime, such as null or DBNull, pass through unchanged
                    // instead of failing; the Month and MonthName cases below do the same.
                    if (!(value is DateTime)) return value;
                    var dateTime = (DateTime)value;
                    return dateTime.Year;
                case XDimensionFunction.Month:
                    if (!(value is DateTime)) return value;
                    return ((DateTime)value).Month;
                case XDimensionFunction.MonthName:
                    if (!(value is DateTime)) return value;
                    return ((DateTime)value).ToMonthName();
                default:
                    throw new NotSupportedException();
            }
        }
        
        public override string ToString()
        {
            // With a function the label is Function(Column), so Year over OrderDate gives
            // Year(OrderDate). A null column gives an empty string.
            if (Function == XDimensionFunction.None) return DataColumn;
            if (DataColumn == null) return string.Empty;
            return string.Format("{0}({1})", Function, DataColumn);
        }

        /// <summary>
        /// Compares all four properties; other must not be null.
        /// </summary>
        public bool Equals(XDimensionField other)
        {
            return string.Equals(DataSource, other.DataSource) && string.Equals(DataColumn, other.DataColumn) && DataType == other.DataType && Function == other.Function;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (DataSource != null ? DataSource.GetHashCode() : 0);
                // Each step multiplies by 397 before XOR-ing in the next property, and a null
                // property counts as zero.
                hashCode = (hashCode * 397) ^ (DataColumn != null ? DataColumn.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DataType != null ? DataType.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)Function;
                return hashCode;
            }
        }

        public XDimensionField(string dataSource, string dataColumn, Type dataType, XDimensionFunction function)
        {
            DataSource = dataSource;
            DataColumn = dataColumn;
            DataType = dataType;
            Function = function;
        }
    }
    #endregion
}
