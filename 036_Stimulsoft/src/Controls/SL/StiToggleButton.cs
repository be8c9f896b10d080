namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A two-state button: a click turns IsChecked over.
    /// </summary>
    public class StiToggleButton : StiToggleButtonBase
    {
    }
}
