/*
 * Lets an object hand back its report, typed as dynamic.
 */
namespace Stimulsoft.Report.Engine
{
    public interface IStiReportProperty
    {
        dynamic GetReport();
    }
}
