/*
 * Submit formats; StiPdfButtonSendForm maps AllPdf, Html and XFDF to flag bits and FDF to none.
 */
namespace Stimulsoft.Form.Pdf.Export.Utils
{
    internal enum StiSendButtonType
    {
        AllPdf,
        Html,
        XFDF,
        FDF
    }
}
