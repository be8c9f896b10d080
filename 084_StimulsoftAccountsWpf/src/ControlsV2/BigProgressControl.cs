namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The large busy mark of the windows' pages.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class BigProgressControl : ProgressControl
    {
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.BigProgressControl;
    }
}
