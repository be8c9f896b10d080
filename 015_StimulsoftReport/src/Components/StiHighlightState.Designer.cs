namespace Stimulsoft.Report.Components
{
    public enum StiHighlightState
    {
        #region Fields
        Hide = 0,
        Show = 1,
        Active = 2,
        None = Hide,
        Selected = 3,
        Failed = 4,
        Success = 5,
        Assigned = 6,
        Changed = 7,
        OnOtherPageSelected = 8,
        Editor = 9,
        Focused = 10,
        Hover = 11
        #endregion
    }
}
