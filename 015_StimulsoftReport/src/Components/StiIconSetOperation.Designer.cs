namespace Stimulsoft.Report.Components
{
    public enum StiIconSetOperation
    {
        #region Fields
        MoreThan = 0,
        MoreThanOrEqual = 1,
        #endregion
    }
}
