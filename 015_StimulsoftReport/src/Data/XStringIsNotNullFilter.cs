/*
 * Filter passing any value that is not a null reference.
 */
namespace Stimulsoft.Report.Data
{
    public class XStringIsNotNullFilter : XFilter
    {
        public XStringIsNotNullFilter()
        {
        }

        public XStringIsNotNullFilter(string column)
        {
            this.Column = column;
        }

        public override bool Check(object obj)
        {
            // DBNull.Value is a real object, so database nulls pass this check.
            return (obj != null);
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
                return XFilterIdent.StringIsNotNull;
            }
        }
    }
}
