#region Using directives
using System.Text;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the text export, which lays the pages out on a grid of characters of ten a
    /// inch and six lines an inch (the grid of a dot-matrix printer) times the zoom.
    /// </summary>
    public class StiTxtExportSettings : StiPageRangeExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the encoding of the text file.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(StiEncodingJsonConverter))]
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// Gets or sets whether the borders of the components are drawn with characters.
        /// </summary>
        public bool DrawBorder { get; set; } = true;

        /// <summary>
        /// Gets or sets the characters with which the borders are drawn.
        /// </summary>
        public StiTxtBorderType BorderType { get; set; } = StiTxtBorderType.UnicodeSingle;

        /// <summary>
        /// Gets or sets whether empty lines are left out.
        /// </summary>
        public bool KillSpaceLines { get; set; } = true;

        /// <summary>
        /// Gets or sets whether lines that hold nothing but the vertical lines of borders are left
        /// out.
        /// </summary>
        public bool KillSpaceGraphLines { get; set; } = true;

        /// <summary>
        /// Gets or sets whether a form feed character ends each page.
        /// </summary>
        public bool PutFeedPageCode { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the lines are cut at the width of the page.
        /// </summary>
        public bool CutLongLines { get; set; } = true;

        /// <summary>
        /// Gets or sets the horizontal zoom: more characters a line above 1.
        /// </summary>
        public float ZoomX { get; set; } = 1f;

        /// <summary>
        /// Gets or sets the vertical zoom: more lines a page above 1.
        /// </summary>
        public float ZoomY { get; set; } = 1f;

        /// <summary>
        /// Gets or sets whether the escape codes of a printer are put into the text.
        /// </summary>
        public bool UseEscapeCodes { get; set; }

        /// <summary>
        /// Gets or sets the name of the collection of escape codes.
        /// </summary>
        public string EscapeCodesCollectionName { get; set; }
        #endregion

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Text;
        }
    }
}
