using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A check box that loads the V3 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiCheckBox : System.Windows.Controls.CheckBox, IStiWpfV3Control
    {
        public StiCheckBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// Raised when the box is checked or unchecked.
        /// </summary>
        public event System.EventHandler CheckedChanged;

        protected override void OnChecked(System.Windows.RoutedEventArgs e)
        {
            base.OnChecked(e);
            CheckedChanged?.Invoke(this, System.EventArgs.Empty);
        }

        protected override void OnUnchecked(System.Windows.RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            CheckedChanged?.Invoke(this, System.EventArgs.Empty);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiCheckBox;
        }
    }
}
