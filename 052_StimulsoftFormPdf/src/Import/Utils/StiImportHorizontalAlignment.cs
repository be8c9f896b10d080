/*
 * Horizontal alignment codes with explicit values: Left 0, Center 1, Right 2.
 */
namespace Stimulsoft.Form.Pdf.Import.Utils
{
    internal enum StiImportHorizontalAlignment
    {
        Left = 0x00,
        Center = 0x01,
        Right = 0x02,

    }
}
