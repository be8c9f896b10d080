/*
 * A path element described by a list of integer System.Drawing points, which starts empty, in
 * addition to the shared base properties.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportNotGorizontalPathElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal List<Point> PointCollection = new List<Point>();
        #endregion inner fields (internal)
    }
}
