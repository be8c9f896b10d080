/*
 * Declares the delegate used to preview a report alongside its progress window.
 */
using ObtaFen.Ribbon;
using Stimulsoft.Report;

namespace ObtaFen
{
    internal delegate void PreviewReport(StiReport report, StiCloudPreviewProgressWindow progressWindow);
}
