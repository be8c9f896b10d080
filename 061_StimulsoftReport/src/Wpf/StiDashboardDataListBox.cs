/*
 * A WPF ListBox subclass that exposes one bindable flag, IsDragActive, which defaults to false;
 * nothing here sets it.
 */
namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDashboardDataListBox : System.Windows.Controls.ListBox
    {
        /// <summary>
        /// Registered as a dependency property so that bindings, styles and triggers can set and
        /// watch it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsDragActiveProperty =
            System.Windows.DependencyProperty.Register("IsDragActive", typeof(bool), typeof(StiDashboardDataListBox), new System.Windows.FrameworkPropertyMetadata(false));

        public StiDashboardDataListBox()
        {
        }

        public bool IsDragActive
        {
            get
            {
                return (bool)GetValue(IsDragActiveProperty);
            }
            set
            {
                SetValue(IsDragActiveProperty, value);
            }
        }
    }
}
