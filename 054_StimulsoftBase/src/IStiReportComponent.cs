/*
 * An app component that can return the report it belongs to.
 */
namespace Stimulsoft.Base;

public interface IStiReportComponent : IStiAppComponent, IStiAppCell
{
    IStiReport GetReport();
}
