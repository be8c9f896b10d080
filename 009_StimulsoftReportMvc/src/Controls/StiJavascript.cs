/*
 * Wraps the literal's text in an inline script element, so server controls can put JavaScript
 * calls into the rendered page.
 */
using System.Web.UI;

namespace Stimulsoft.Report.Mvc.Controls
{
    internal class StiJavascript : LiteralControl
    {
        protected override void Render(HtmlTextWriter output)
        {
            output.Write("<script language=\"javascript\" type=\"text/javascript\">");
            base.Render(output);
            output.Write("</script>");
        }
    }
}
