namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The quick access tool bar that the ribbon window's border shows in its caption (StiRibbonWindowBorderV2.QuickToolBar):
    /// a V2 tool bar.
    /// </summary>
    public class StiQuickAccessToolBarV2 : StiToolBar
    {
    }
}
