namespace Stimulsoft.Report.Components
{
    public enum StiGroupSummaryType
    {
        #region Fields
        Avg,
        AvgDate,
        AvgTime,
        Count,
        CountDistinct,
        MaxDate,
        MaxTime,
        Max,
        MinDate,
        MinTime,
        Min,
        Median,
        Mode,
        Sum,
        SumTime
        #endregion
    }
}
