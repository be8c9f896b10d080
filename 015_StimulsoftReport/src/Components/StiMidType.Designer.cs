namespace Stimulsoft.Report.Components
{
    public enum StiMidType
    {
        #region Fields
        Auto = 0,
        Value = 1,
        Percent = 2
        #endregion
    }
}
