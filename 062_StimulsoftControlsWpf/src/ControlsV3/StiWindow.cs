using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Dialog window that loads the V3 theme; the message boxes and dialogs of the controls derive from it.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWindow : System.Windows.Window, IStiWpfV3Control
    {
        public StiWindow()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiWindow;
        }

        #region Properties
        /// <summary>
        /// Gets or sets whether the title bar of the theme shows the window's icon.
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
        #endregion
    }
}
