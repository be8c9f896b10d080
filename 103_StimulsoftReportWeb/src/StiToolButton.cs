using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A button of the toolbar of the web viewer: its picture and caption. A click runs ClickEvent; without one
    /// the button posts the page back to the viewer with the button's name (its ID without the viewer's client id).
    /// </summary>
    [ToolboxItem(false)]
    internal class StiToolButton : WebControl
    {
        #region Fields
        protected DorlaRelViewer viewer;
        private readonly string text;
        private readonly string imageName;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the script which a click on the button runs.
        /// </summary>
        public string ClickEvent { get; set; }

        /// <summary>
        /// Gets or sets whether the button is drawn pressed.
        /// </summary>
        public bool IsPressed { get; set; }
        #endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            var click = ClickEvent;
            if (string.IsNullOrEmpty(click) && Enabled && !DesignMode)
            {
                var name = ID != null && ID.StartsWith(viewer.ClientID) ? ID.Substring(viewer.ClientID.Length) : ID;
                click = viewer.Page.ClientScript.GetPostBackEventReference(viewer, name);
            }

            var cssClass = Enabled ? (IsPressed ? "pressed" : (string.IsNullOrEmpty(CssClass) ? "out" : CssClass)) : "disabled";
            writer.Write($"<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" id=\"{ClientID}\" class=\"stiToolButton {cssClass}\"");
            if (Enabled && !string.IsNullOrEmpty(click))
                writer.Write($" onclick=\"{click.Replace("\"", "&quot;")}\"");
            writer.Write($" title=\"{text}\"><tr>");
            writer.Write($"<td style=\"padding: 2px;\"><img style=\"height: 16px; width: 16px;\" src=\"{viewer.GetImageUrl(imageName + ".gif", false)}\" alt=\"\"/></td>");
            writer.Write($"<td style=\"padding: 0px 4px 0px 2px; font-family: {viewer.DropDownMenuFontFamily}; font-size: 12px;\"><nobr>{text}</nobr></td>");
            writer.Write("</tr></table>");
        }
        #endregion

        public StiToolButton(DorlaRelViewer viewer, string text, string imageName)
        {
            this.viewer = viewer;
            this.text = text;
            this.imageName = imageName;
        }
    }
}
