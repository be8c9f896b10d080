/*
 * Filter passing only a null reference.
 */
namespace Stimulsoft.Report.Data
{
    public class XStringIsNullFilter : XFilter
    {
        public XStringIsNullFilter()
        {
        }

        public XStringIsNullFilter(string column)
        {
            this.Column = column;
        }

        public override bool Check(object obj)
        {
            // DBNull.Value is not a null reference, so database nulls fail this check.
            return (obj == null);
        }

        public override string GetSample()
        {
            return string.Format("is null", new object[0]);
        }

        public override bool SuccessFilter()
        {
            return !string.IsNullOrWhiteSpace(this.Column);
        }

        public override XFilterIdent Ident
        {
            get
            {
                return XFilterIdent.StringIsNull;
            }
        }
    }
}
