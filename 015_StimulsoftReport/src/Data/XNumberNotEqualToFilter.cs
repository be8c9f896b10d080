/*
 * Filter passing doubles different from Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public class XNumberNotEqualToFilter : XFilter
    {
        public XNumberNotEqualToFilter()
        {
        }

        public XNumberNotEqualToFilter(string column, double value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Null and non-double values fail, so a missing cell is not treated as "not equal".
            if ((obj == null) || !(obj is double))
            {
                return false;
            }
            // NaN passes, since NaN compares unequal to every value.
            return (((double) obj) != this.Value);
        }

        public override string GetSample()
        {
            return string.Format("value != {0}", this.Value);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        [StiSerializable, DefaultValue(0.0)]
        public double Value { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.NumberNotEqualTo;
            }
        }
    }
}
