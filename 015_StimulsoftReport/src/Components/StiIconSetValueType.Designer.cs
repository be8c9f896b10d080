namespace Stimulsoft.Report.Components
{
    public enum StiIconSetValueType
    {
        #region Fields
        Value = 0,
        Percent = 1,
        #endregion
    }
}
