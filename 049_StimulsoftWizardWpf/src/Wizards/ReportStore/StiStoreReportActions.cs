/*
 * Store report actions; All (3) equals Download (1) combined with Run (2).
 */
namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    public enum StiStoreReportActions
    {
        Download = 1,
        Run = 2,
        All = 3
    }
}
