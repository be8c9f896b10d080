/*
 * Describes one aggregated column and computes its value over a group of raw items. Calculate
 * dispatches on Function; Avg and Count rely on GetCount, whose treatment of nulls follows
 * XDataOptions.AllowNulls, and every numeric result goes through ConvertToDecimal, so Type always
 * reports decimal.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base;
    using System;
    using System.Linq;

    public class XMeasureField
    {
        public string DataSource { get; set; }

        public string DataColumn { get; set; }

        public XMeasureFunction Function { get; set; }

        public string Name
        {
            get
            {
                // Gives e.g. "Sum(Price)" for Function Sum and DataColumn "Price", or an empty
                // string when DataColumn is null.
                return this.ToString();
            }
        }

        public Type Type
        {
            get
            {
                return typeof(decimal);
            }
        }

        public override string ToString()
        {
            if (this.DataColumn == null)
            {
                return string.Empty;
            }
            return $"{this.Function}({this.DataColumn})";
        }

        public XMeasureField(string dataSource, string dataColumn, XMeasureFunction function)
        {
            this.DataSource = dataSource;
            this.DataColumn = dataColumn;
            this.Function = function;
        }

        public object Calculate(object[] items)
        {
            object obj2;
            switch (this.Function)
            {
                case XMeasureFunction.Avg:
                    // Null or empty input yields null rather than zero.
                    if ((items != null) && (items.Length != 0))
                    {
                        // Nulls are excluded from the sum but included in the count when
                        // AllowNulls is true: items {10, null, 20} give 30/3 = 10 with AllowNulls,
                        // 30/2 = 15 without.
                        int count = GetCount(items);
                        if (count != 0)
                        {
                            obj2 = this.ConvertToDecimal(items.Where<object>(r => (r != DBNull.Value) && (r != null)).Sum<object>(r => this.ConvertToDecimal(r)) / ((decimal) count));
                        }
                        else
                        {
                            // A zero count, e.g. all items null with AllowNulls false, yields null
                            // instead of dividing by zero.
                            obj2 = null;
                        }
                    }
                    else
                    {
                        obj2 = null;
                    }
                    break;

                case XMeasureFunction.Count:
                    return GetCount(items);

                case XMeasureFunction.Max:
                    // Nullable decimal so an input with no non-null items yields null rather than
                    // throwing.
                    return items.Where(r => (r != DBNull.Value) && (r != null)).Max(r => (decimal?) this.ConvertToDecimal(r));

                case XMeasureFunction.Min:
                    return items.Where(r => (r != DBNull.Value) && (r != null)).Min(r => (decimal?) this.ConvertToDecimal(r));

                case XMeasureFunction.Sum:
                    // An input with no non-null items sums to 0.
                    return items.Where(r => (r != DBNull.Value) && (r != null)).Sum(r => this.ConvertToDecimal(r));

                default:
                    throw new NotSupportedException();
            }
            return obj2;
        }

        private static int GetCount(object[] items)
        {
            if (!XDataOptions.AllowNulls)
            {
                return items.Count<object>(r => ((r != null) && (r != DBNull.Value)));
            }
            return items.Length;
        }

        private decimal ConvertToDecimal(object value)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                // Null and DBNull.Value count as zero here.
                return 0M;
            }
            if (value is decimal)
            {
                return (decimal) value;
            }
            if (value is string)
            {
                decimal num;
                // A string that does not parse leaves num at 0, e.g. "abc" converts to 0.
                decimal.TryParse(value as string, out num);
                return num;
            }
            // Every other type is handed to StiConvert.ChangeType and the result unboxed as
            // decimal.
            return (decimal) StiConvert.ChangeType(value, typeof(decimal));
        }
    }
}
