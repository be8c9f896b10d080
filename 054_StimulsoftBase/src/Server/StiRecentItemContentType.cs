/*
 * The kind of a recent cloud item: report, dashboard or form.
 */
namespace Stimulsoft.Base.Server
{
    public enum StiRecentItemContentType
    {
        Report,
        Dashboard,
        Form
    }
}
