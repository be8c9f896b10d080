using System.Text;

namespace Stimulsoft.Report.NetCore
{
    /// <summary>
    /// The style sheet link of the viewer's and designer's markup, written beside StiJavaScript.
    /// </summary>
    internal class StiStyle
    {
        #region Methods

        public void Render(StringBuilder html)
        {
            html.Append(string.Format("<link rel='stylesheet' type='text/css' href='{0}' />", this.Link));
        }

        #endregion

        #region Properties

        public string Link { get; set; } = string.Empty;

        #endregion
    }
}
