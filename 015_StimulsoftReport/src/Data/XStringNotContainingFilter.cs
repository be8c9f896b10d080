/*
 * Filter passing non-empty strings that do not contain Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System;
    using System.ComponentModel;

    public class XStringNotContainingFilter : XFilter
    {
        public XStringNotContainingFilter()
        {
        }

        public XStringNotContainingFilter(string column, string value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Null, non-string and empty cells fail instead of counting as "not containing".
            if ((obj == null) || string.IsNullOrEmpty(obj as string))
            {
                return false;
            }
            // Ordinal, case-sensitive search: with Value "x", "abc" passes and "box" fails.
            return !((string) obj).Contains(this.Value);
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
                return XFilterIdent.StringNotContaining;
            }
        }
    }
}
