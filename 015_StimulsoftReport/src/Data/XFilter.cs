/*
 * Base for column filters: Column names the column to test, Check decides whether one cell value
 * passes, and subclasses report a fixed Ident and a display text from GetSample.
 */
namespace Stimulsoft.Report.Data
{
    using Stimulsoft.Base.Serializing;
    using System.ComponentModel;

    public abstract class XFilter
    {
        public XFilter()
        {
        }

        public XFilter(string column)
        {
            this.Column = column;
        }

        public abstract bool Check(object obj);
        public abstract string GetSample();
        public abstract bool SuccessFilter();

        [StiSerializable, DefaultValue("")]
        public string Column { get; set; }

        /// <summary>
        /// Not serialized because each subclass returns a constant.
        /// </summary>
        [StiNonSerialized]
        public abstract XFilterIdent Ident { get; }
    }
}
