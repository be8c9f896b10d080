/*
 * Filter passing numbers inside a closed range.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public class XNumberBetweenFilter : XFilter
    {
        public XNumberBetweenFilter()
        {
        }

        public XNumberBetweenFilter(string column, double minValue, double maxValue)
        {
            this.Column = column;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        public override bool Check(object obj)
        {
            // Only a boxed double passes this test; a boxed int or decimal returns false even if
            // its value lies in range.
            if ((obj == null) || !(obj is double))
            {
                return false;
            }
            double num = (double) obj;
            // Both bounds are inclusive: with MinValue 1 and MaxValue 5, the values 1 and 5 pass
            // and 5.1 fails. If MinValue exceeds MaxValue nothing passes, and NaN never passes.
            return ((num >= this.MinValue) && (num <= this.MaxValue));
        }

        public override string GetSample()
        {
            // Numbers are formatted with the current culture, so 1.5 may appear as "1,5".
            return string.Format("value >= {0} && value <= {1}", this.MinValue, this.MaxValue);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        [StiSerializable, DefaultValue(0.0)]
        public double MinValue { get; set; }

        [DefaultValue(0.0), StiSerializable]
        public double MaxValue { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.NumberBetween;
            }
        }
    }
}
