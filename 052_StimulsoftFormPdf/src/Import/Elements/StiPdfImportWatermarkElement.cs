/*
 * Watermark data: image bytes with separate soft-mask bytes, a name and a numeric id, plus
 * geometry and background colour. It does not inherit the shared element base.
 */
using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportWatermarkElement
    {
        #region inner fields (internal)
        internal byte[] WatermarkBytes { get; set; }
        internal byte[] WatermarkSMaskBytes { get; set; }
        internal string WatermarkName { get; set; }
        internal int WatermarkID { get; set; }
        internal StiPdfImportGeometry Geometry = new StiPdfImportGeometry();
        internal List<double> ARGBBackground = new List<double>();
        #endregion inner fields (internal)
    }
}
