using System.Drawing;
using System.Net;

namespace Stimulsoft.System.Web.UI.WebControls
{
    /// <summary>
    /// Look-alike of System.Web's Panel: a div with the control's id, size and styles around its children.
    /// </summary>
    public class Panel : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            var style = Style.Value;
            if (!Width.IsEmpty) style += ";width:" + Width;
            if (!Height.IsEmpty) style += ";height:" + Height;
            if (!BackColor.IsEmpty && BackColor != Color.Transparent) style += ";background-color:" + ColorTranslator.ToHtml(BackColor);

            writer.Write("<div" + (string.IsNullOrEmpty(ID) ? string.Empty : " id=\"" + WebUtility.HtmlEncode(ID) + "\"") +
                " style=\"" + WebUtility.HtmlEncode(style.TrimStart(';')) + "\">");
            RenderChildren(writer);
            writer.Write("</div>");
        }
    }
}
