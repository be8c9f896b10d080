#region Using directives
using System.IO;
using System.Web.UI;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The writer of the markup of the HTML exports.
    /// </summary>
    public class StiHtmlTextWriter : HtmlTextWriter
    {
        public StiHtmlTextWriter(TextWriter writer)
            : base(writer, string.Empty)
        {
        }
    }
}
