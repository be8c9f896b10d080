namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Names of the parts that the theme templates of the V3 controls hold (GetTemplateChild).
    /// </summary>
    public enum StiWpfV3ControlName
    {
        PART_ButtonClear,
        PART_ButtonDefault,
        PART_ButtonPin,
        PART_Popup
    }
}
