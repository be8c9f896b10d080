/*
 * Filter passing strings that end with Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System;
    using System.ComponentModel;

    public class XStringEndingWithFilter : XFilter
    {
        public XStringEndingWithFilter()
        {
        }

        public XStringEndingWithFilter(string column, string value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Null, non-string and empty-string cells all fail before the comparison.
            if ((obj == null) || string.IsNullOrEmpty(obj as string))
            {
                return false;
            }
            // This EndsWith overload compares with the current culture; with Value "ing", "string"
            // passes and "ingot" fails.
            return ((string) obj).EndsWith(this.Value);
        }

        public override string GetSample()
        {
            return string.Format("value == {0}", this.Value);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        [StiSerializable, DefaultValue("")]
        public string Value { get; set; }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.StringEndingWith;
            }
        }
    }
}
