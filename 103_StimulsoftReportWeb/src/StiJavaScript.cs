using System.Web.UI;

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
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            var nonce = StiCspHelper.GetNonce();
            if (!string.IsNullOrEmpty(nonce)) writer.AddAttribute("nonce", nonce);
            if (!string.IsNullOrEmpty(ScriptUrl)) writer.AddAttribute(HtmlTextWriterAttribute.Src, ScriptUrl);
            writer.RenderBeginTag(HtmlTextWriterTag.Script);
            if (!string.IsNullOrEmpty(Text)) writer.Write(Text);
            writer.RenderEndTag();
        }
    }
}
