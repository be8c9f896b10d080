/*
 * Defines negative zoom codes for fit-to-width and fit-to-height.
 */
namespace Stimulsoft.Report.MvcMobile
{
    public sealed class StiZoomMode
    {
        public const int PageWidth = -1;
        public const int PageHeight = -2;
    }
}
