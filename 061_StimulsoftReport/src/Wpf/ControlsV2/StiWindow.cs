using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A dialog window that loads its V2 theme; the message boxes and dialogs of the viewer derive from it.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWindow : System.Windows.Window, IStiWpfV2Control
    {
        public StiWindow()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiWindow;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;

        /// <summary>
        /// Gets or sets the page of the help that the window's help button opens.
        /// </summary>
        public string HelpUrl { get; set; }
    }
}
