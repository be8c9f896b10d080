/*
 * Filter passing strings that start with Value.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System;
    using System.ComponentModel;

    public class XStringBeginningWithFilter : XFilter
    {
        public XStringBeginningWithFilter()
        {
        }

        public XStringBeginningWithFilter(string column, string value)
        {
            this.Column = column;
            this.Value = value;
        }

        public override bool Check(object obj)
        {
            // Non-strings make the as cast yield null, so they fail along with null and the empty
            // string.
            if ((obj == null) || string.IsNullOrEmpty(obj as string))
            {
                return false;
            }
            // This StartsWith overload compares with the current culture; with Value "Ab", "Abc"
            // passes and "xAb" fails, and an empty Value passes every non-empty string.
            return ((string) obj).StartsWith(this.Value);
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
                return XFilterIdent.StringBeginningWith;
            }
        }
    }
}
