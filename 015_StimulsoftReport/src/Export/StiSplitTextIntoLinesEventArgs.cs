using System;
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The text of a text component that the PDF export asks to split into lines (StiPdfExportService.SplitTextIntoLinesEvent):
    /// a handler fills LinesInfo with the lines of Text in the rectangle.
    /// </summary>
    public class StiSplitTextIntoLinesEventArgs : EventArgs
    {
        #region Properties
        public StiText TextComp { get; set; }

        public RectangleD RectD { get; set; }

        public List<string> Text { get; set; }

        public List<StiTextRenderer.LineInfo> LinesInfo { get; set; }

        public bool WordWrap { get; set; }
        #endregion
    }
}
