/*
 * Filter passing strings that contain Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System;
    using System.ComponentModel;

    public class XStringContainingFilter : XFilter
    {
        public XStringContainingFilter()
        {
        }

        public XStringContainingFilter(string column, string value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Null, non-string and empty-string cells all fail before the search.
            if ((obj == null) || string.IsNullOrEmpty(obj as string))
            {
                return false;
            }
            // Ordinal, case-sensitive search: with Value "ell", "Hello" passes and "HELLO" fails;
            // an empty Value passes any non-empty string.
            return ((string) obj).Contains(this.Value);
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
                return XFilterIdent.StringContaining;
            }
        }
    }
}
