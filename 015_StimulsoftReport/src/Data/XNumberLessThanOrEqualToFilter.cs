/*
 * Filter passing doubles less than or equal to Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public class XNumberLessThanOrEqualToFilter : XFilter
    {
        public XNumberLessThanOrEqualToFilter()
        {
        }

        public XNumberLessThanOrEqualToFilter(string column, double value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Only a boxed double is compared; ints, decimals and null fail.
            if ((obj == null) || !(obj is double))
            {
                return false;
            }
            // Inclusive comparison: with Value 10, 10 passes and 10.01 fails; NaN fails.
            return (((double) obj) <= this.Value);
        }

        public override string GetSample()
        {
            return string.Format("value <= {0}", this.Value);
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
                return XFilterIdent.NumberLessThanOrEqualTo;
            }
        }
    }
}
