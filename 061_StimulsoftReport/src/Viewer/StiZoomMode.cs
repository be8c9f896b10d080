/*
 * Two viewer zoom modes, with Simple as zero and Advanced as one.
 */
namespace Stimulsoft.Report.Viewer
{
    public enum StiZoomMode
    {
        Simple,
        Advanced
    }
}
