namespace Stimulsoft.Report.Controls
{
    /// <summary>
    /// The WPF control of a form's look-up box. WPF forms do not show look-up boxes (StiWpfDialogsProvider refuses the
    /// control), so the provider's conversion back to the report control takes nothing from it.
    /// </summary>
    public class StiLookUpBox : System.Windows.Controls.ComboBox
    {
    }
}
