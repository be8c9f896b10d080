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
        /// Gets or sets whether the title bar shows the window's icon (as the V3 window).
        /// </summary>
        public bool ShowIcon
        {
            get { return (bool)GetValue(ShowIconProperty); }
            set { SetValue(ShowIconProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty ShowIconProperty = System.Windows.DependencyProperty.Register(
            nameof(ShowIcon), typeof(bool), typeof(StiWindow), new System.Windows.PropertyMetadata(true));

        /// <summary>
        /// Gets or sets the address of the help page of the window, which the help button of the
        /// theme's title bar opens; none by default.
        /// </summary>
        public string HelpUrl
        {
            get { return (string)GetValue(HelpUrlProperty); }
            set { SetValue(HelpUrlProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty HelpUrlProperty = System.Windows.DependencyProperty.Register(
            nameof(HelpUrl), typeof(string), typeof(StiWindow));
    }
}
