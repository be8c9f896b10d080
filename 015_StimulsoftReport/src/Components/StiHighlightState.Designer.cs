namespace Stimulsoft.Report.Components
{
    public enum StiHighlightState
    {
        #region Fields
        Hide = 0,
        Show = 1,
        Active = 2,
        None = Hide
        #endregion
    }
}
