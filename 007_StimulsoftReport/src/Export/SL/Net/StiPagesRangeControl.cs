namespace Stimulsoft.Report.Export.SL.Net
{
    /// <summary>
    /// The pages range control as the Net export windows' layouts name it (in their own namespace): the export
    /// setup's All/Current/Pages choice of Stimulsoft.Report.Export.SL.StiPagesRangeControl.
    /// </summary>
    public class StiPagesRangeControl : Stimulsoft.Report.Export.SL.StiPagesRangeControl
    {
    }
}
