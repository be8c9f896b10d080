using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The large progress mark shown while a report or dashboard is being prepared; loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class BigProgressControl : System.Windows.Controls.Control, IStiWpfV2Control
    {
        public BigProgressControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.BigProgressControl;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;

        /// <summary>
        /// Whether the work it marks runs: the mark is shown while it is set and hidden when it is cleared.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty IsActiveProperty = System.Windows.DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(BigProgressControl), new System.Windows.PropertyMetadata(false,
                (d, e) => ((BigProgressControl)d).Visibility = (bool)e.NewValue ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed));
    }
}
