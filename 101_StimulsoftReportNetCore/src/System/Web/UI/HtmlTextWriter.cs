using System.IO;

namespace Stimulsoft.System.Web.UI
{
    /// <summary>
    /// Look-alike of System.Web's HtmlTextWriter: writes the HTML of the controls to a TextWriter.
    /// </summary>
    public class HtmlTextWriter
    {
        private readonly TextWriter writer;

        public HtmlTextWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Write(string text)
        {
            writer.Write(text);
        }
    }
}
