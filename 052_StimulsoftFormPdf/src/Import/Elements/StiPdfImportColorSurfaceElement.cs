/*
 * A filled area with its own geometry, background and border colour lists, and a border flag. It
 * does not inherit the shared element base, so it has no name, font or state flags.
 */
using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportColorSurfaceElement
    {
        #region inner fields (internal)
        internal List<double> ARGBBackground = new List<double>();
        internal List<double> ARGBBorderColor = new List<double>();
        internal StiPdfImportGeometry Geometry = new StiPdfImportGeometry();
        internal bool NeedBorder { get; set; }
        #endregion inner fields (internal)
    }
}
