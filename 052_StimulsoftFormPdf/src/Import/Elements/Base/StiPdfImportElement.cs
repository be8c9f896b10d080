using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Import.Elements.Base
{
    /// <summary>
    /// Common data for all form fields. Colours are ARGB component lists that start empty. The font
    /// defaults to 9 pt Segoe UI. IsVisible defaults to true. Name is the key used by ConvertData,
    /// and unnamed elements are skipped there.
    /// </summary>
    internal class StiPdfImportElement
    {
        #region inner fields (internal)
        internal StiPdfImportGeometry Geometry = new StiPdfImportGeometry();
        internal List<double> ARGBBackground = new List<double>();
        internal List<double> ARGBForeground = new List<double>();
        internal List<double> ARGBBorderColor = new List<double>();
        internal Font Font = new Font(new FontFamily("Segoe UI"), 9, FontStyle.Regular, GraphicsUnit.Point);

        internal bool IsReadOnly { get; set; }
        internal bool Required { get; set; }
        internal bool IsVisible { get; set; } = true;
        internal string Name { get; set; }
        internal string Tooltip { get; set; }
        internal StiHorizontalAlignment TextHorizontalAlignment { get; set; }
        internal StiImportLineWeight BorderThickness { get; set; }
        #endregion inner fields (internal)
    }
}
