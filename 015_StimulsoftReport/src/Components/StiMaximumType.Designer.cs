namespace Stimulsoft.Report.Components
{
    public enum StiMaximumType
    {
        #region Fields
        Auto = 0,
        Value = 1,
        Percent = 2,
        Maximum = 3
        #endregion
    }
}
