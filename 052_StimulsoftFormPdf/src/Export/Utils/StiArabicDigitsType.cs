/*
 * Two choices, Standard and Eastern, for the Arabic digits setting.
 */
namespace Stimulsoft.Form.Pdf.Export.Utils
{
    public enum StiArabicDigitsType
    {
        Standard,
        Eastern
    }
}
