/*
 * Filter passing numbers strictly outside a range.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public class XNumberNotBetweenFilter : XFilter
    {
        public XNumberNotBetweenFilter()
        {
        }

        public XNumberNotBetweenFilter(string column, double minValue, double maxValue)
        {
            this.Column = column;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        public override bool Check(object obj)
        {
            // Only a boxed double is tested; any other type or null fails rather than counting as
            // outside.
            if ((obj == null) || !(obj is double))
            {
                return false;
            }
            double num = (double) obj;
            // Both bounds are excluded from the result: with MinValue 1 and MaxValue 5, 0.9 and
            // 5.1 pass while 1 and 5 fail. If MinValue exceeds MaxValue every number except NaN
            // passes.
            return ((num < this.MinValue) || (num > this.MaxValue));
        }

        public override string GetSample()
        {
            return string.Format("value < {0} && valie > {1}", this.MinValue, this.MaxValue);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        [DefaultValue(0.0), StiSerializable]
        public double MinValue { get; set; }

        [StiSerializable, DefaultValue(0.0)]
        public double MaxValue { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.NumberNotBetween;
            }
        }
    }
}
