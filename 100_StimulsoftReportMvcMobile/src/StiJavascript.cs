/*
 * Server control that wraps its Text in a script element. When ScriptUrl is set, the opening tag
 * carries it as src; otherwise Text is inline code. Render writes the opening tag, the literal
 * Text, then the closing tag.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiJavascript : LiteralControl
    {
        #region Properties
        private string scriptUrl = string.Empty;
        public string ScriptUrl
        {
            get
            {
                return this.scriptUrl;
            }
            set
            {
                this.scriptUrl = value;
            }
        }
        #endregion
        
        #region Methods
        protected override void Render(HtmlTextWriter output)
        {
            if (!string.IsNullOrEmpty(this.ScriptUrl))
                output.Write(string.Format("<script type=\"text/javascript\" src=\"{0}\">", this.ScriptUrl));

            else output.Write("<script type=\"text/javascript\">");

            // LiteralControl rendering writes Text between the tags without encoding.
            base.Render(output);
            output.Write("</script>");
        }

        public StiJavascript()
        {
            this.Text = "";
        }
        #endregion
    }
}
