using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the web content component: the web page (URL) or the HTML (EmbedCode) that a dashboard's web
    /// content element shows, as its export puts it into a report.
    /// </summary>
    public class DorlaRelContent : StiComponent
    {
        #region Properties
        /// <summary>
        /// Gets or sets the HTML code the component shows.
        /// </summary>
        [StiSerializable]
        public string EmbedCode { get; set; }

        /// <summary>
        /// Gets or sets the address of the web page the component shows.
        /// </summary>
        [StiSerializable]
        public string URL { get; set; }
        #endregion

        #region Constructors
        public DorlaRelContent(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
