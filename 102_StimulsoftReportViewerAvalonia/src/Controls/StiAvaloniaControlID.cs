namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
    /// <summary>
    /// The viewer's own controls, one theme entry each (StiAvaloniaThemeHelper sizes its arrays from this enum).
    /// </summary>
    public enum StiAvaloniaControlID
    {
        StiDatePicker,
        StiDropDownButton,
        StiDropDownButton2,
        StiMenuItem,
        StiPanel,
        StiTimePicker
    }
}
