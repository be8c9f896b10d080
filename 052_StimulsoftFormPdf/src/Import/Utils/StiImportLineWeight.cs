/*
 * Three line weight levels: Thin, Normal and Thick.
 */
namespace Stimulsoft.Form.Pdf.Import.Utils
{
    internal enum StiImportLineWeight
    {
        Thin,
        Normal,
        Thick
    }
}
