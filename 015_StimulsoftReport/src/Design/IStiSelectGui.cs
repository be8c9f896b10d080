using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The window in which the user picks the look of the designer's interface (WinForms or WPF).
    /// </summary>
    public interface IStiSelectGui
    {
        /// <summary>
        /// Shows the window; OK where a look was picked.
        /// </summary>
        DialogResult SelectGui();
    }
}
