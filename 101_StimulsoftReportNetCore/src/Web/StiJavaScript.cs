using System.Net;
using Stimulsoft.System.Web.UI;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A script element of a page: the script at ScriptUrl, or the script Text.
    /// </summary>
    public class StiJavaScript : Control
    {
        public string Text { get; set; }

        public string ScriptUrl { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script type=\"text/javascript\"" +
                (string.IsNullOrEmpty(ScriptUrl) ? string.Empty : " src=\"" + WebUtility.HtmlEncode(ScriptUrl) + "\"") + ">");
            if (!string.IsNullOrEmpty(Text)) writer.Write(Text);
            writer.Write("</script>");
        }
    }
}
