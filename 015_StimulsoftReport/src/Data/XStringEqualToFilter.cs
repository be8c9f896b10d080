/*
 * Filter passing strings equal to Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public class XStringEqualToFilter : XFilter
    {
        public XStringEqualToFilter()
        {
        }

        public XStringEqualToFilter(string column, string value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Only an actual string is compared; other types fail even when their text would
            // match.
            if ((obj == null) || !(obj is string))
            {
                return false;
            }
            // Ordinal, case-sensitive equality: with Value "abc", "ABC" fails.
            return ((string) obj == this.Value);
        }

        public override string GetSample()
        {
            return string.Format("value == {0}", this.Value);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        [DefaultValue(""), StiSerializable]
        public string Value { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.StringEqualTo;
            }
        }
    }
}
