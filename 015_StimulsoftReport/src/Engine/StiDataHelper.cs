using System.Globalization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Writes filters as expressions of the report's parser.
    /// </summary>
    public static class StiDataHelper
    {
        /// <summary>
        /// Returns the expression that is true where the value (an expression) meets the condition of the filter.
        /// </summary>
        public static string GetFilterExpression(StiFilter filter, string value, StiReport report)
        {
            var value1 = Literal(filter.Value1, filter.DataType);
            var value2 = Literal(filter.Value2, filter.DataType);
            var text = $"{value}.ToString()";
            switch (filter.Condition)
            {
                case StiFilterCondition.NotEqualTo: return $"{value} != {value1}";
                case StiFilterCondition.GreaterThan: return $"{value} > {value1}";
                case StiFilterCondition.GreaterThanOrEqualTo: return $"{value} >= {value1}";
                case StiFilterCondition.LessThan: return $"{value} < {value1}";
                case StiFilterCondition.LessThanOrEqualTo: return $"{value} <= {value1}";
                case StiFilterCondition.Between: return $"({value} >= {value1} && {value} <= {value2})";
                case StiFilterCondition.NotBetween: return $"({value} < {value1} || {value} > {value2})";
                case StiFilterCondition.Containing: return $"{text}.Contains({Literal(filter.Value1, StiFilterDataType.String)})";
                case StiFilterCondition.NotContaining: return $"!{text}.Contains({Literal(filter.Value1, StiFilterDataType.String)})";
                case StiFilterCondition.BeginningWith: return $"{text}.StartsWith({Literal(filter.Value1, StiFilterDataType.String)})";
                case StiFilterCondition.EndingWith: return $"{text}.EndsWith({Literal(filter.Value1, StiFilterDataType.String)})";
                case StiFilterCondition.IsNull: return $"{value} == null";
                case StiFilterCondition.IsNotNull: return $"{value} != null";
                default: return $"{value} == {value1}";
            }
        }

        private static string Literal(string value, StiFilterDataType dataType)
        {
            value = value ?? string.Empty;
            switch (dataType)
            {
                case StiFilterDataType.Numeric:
                    return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var number) ? number.ToString(CultureInfo.InvariantCulture) : "0";
                case StiFilterDataType.Boolean:
                    return value.Trim().ToLowerInvariant() == "true" ? "true" : "false";
                case StiFilterDataType.DateTime:
                    return $"DateTime.Parse(\"{value.Replace("\\", "\\\\").Replace("\"", "\\\"")}\")";
                case StiFilterDataType.Expression:
                    return value;
                default:
                    return $"\"{value.Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
            }
        }
    }
}
