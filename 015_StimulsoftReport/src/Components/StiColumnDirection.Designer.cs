namespace Stimulsoft.Report.Components
{
    public enum StiColumnDirection
    {
        #region Fields
        DownThenAcross = 0,
        AcrossThenDown = 1
        #endregion
    }
}
