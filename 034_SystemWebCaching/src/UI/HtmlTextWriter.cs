using System.IO;
using System.Text;

namespace System.Web.UI
{
    /// <summary>
    /// Look-alike of System.Web's HtmlTextWriter for .NET, which lacks it: writes the markup to the writer it wraps.
    /// The net48 engine's HTML export (StiHtmlTextWriter) derives from it; the System.Web facade forwards it here.
    /// </summary>
    public class HtmlTextWriter : TextWriter
    {
        private readonly TextWriter writer;

        public HtmlTextWriter(TextWriter writer, string tabString)
            : base(writer.FormatProvider)
        {
            this.writer = writer;
        }

        public override Encoding Encoding => writer.Encoding;

        public override void Write(char value)
        {
            writer.Write(value);
        }

        public override void Write(string s)
        {
            writer.Write(s);
        }

        public override void Flush()
        {
            writer.Flush();
        }
    }
}
