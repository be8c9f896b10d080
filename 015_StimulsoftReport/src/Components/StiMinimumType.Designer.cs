namespace Stimulsoft.Report.Components
{
    public enum StiMinimumType
    {
        #region Fields
        Auto = 0,
        Value = 1,
        Percent = 2,
        Minimum = 3
        #endregion
    }
}
