/*
 * An app component that can return the report page it belongs to.
 */
namespace Stimulsoft.Base;

public interface IStiPageComponent : IStiAppComponent, IStiAppCell
{
    IStiReportPage GetPage();
}
