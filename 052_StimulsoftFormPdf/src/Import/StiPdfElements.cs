/*
 * Plain holders for imported PDF coordinates: StiPdfImportGeometry keeps a box's X, Y, Width and
 * Height, and StiPdfImportTextPosition keeps a point's X and Y, all as decimals.
 */
namespace Stimulsoft.Form.Pdf.Import
{
    internal class StiPdfImportGeometry
    {
        #region Properties
        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal Width { get; set; }

        internal decimal Height { get; set; }
        #endregion
    }

    internal class StiPdfImportTextPosition
    {
        #region Properties
        internal decimal X { get; set; }

        internal decimal Y { get; set; }
        #endregion
    }
}
