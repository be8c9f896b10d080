/*
 * Filter passing a double exactly equal to Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public class XNumberEqualToFilter : XFilter
    {
        public XNumberEqualToFilter()
        {
        }

        public XNumberEqualToFilter(string column, double value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Only a boxed double is compared; any other type, including int or decimal, fails.
            if ((obj == null) || !(obj is double))
            {
                return false;
            }
            // Exact floating-point equality, so 0.1 + 0.2 does not match Value 0.3; NaN never
            // matches.
            return (((double) obj) == this.Value);
        }

        public override string GetSample()
        {
            return string.Format("value == {0}", this.Value);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        [DefaultValue(0.0), StiSerializable]
        public double Value { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.NumberEqualTo;
            }
        }
    }
}
