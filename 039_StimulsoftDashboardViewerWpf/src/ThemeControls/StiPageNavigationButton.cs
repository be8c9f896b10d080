#if STIDRAWING
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    class StiPageNavigationButton : ButtonBase
    {
        private static readonly System.Type typeOfThis = typeof(StiPageNavigationButton);

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
            nameof(IsSelected),
            typeof(bool),
            typeOfThis,
            new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty PageIndexProperty =
            DependencyProperty.Register(
            nameof(PageIndex),
            typeof(int),
            typeOfThis,
            new PropertyMetadata(default(int)));
        public bool IsSelected
        {
            set
            {
                this.SetValue(IsSelectedProperty, value);
            }
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
        }

        public int PageIndex
        {
            set
            {
                this.SetValue(PageIndexProperty, value);
            }
            get
            {
                return (int)this.GetValue(PageIndexProperty);
            }
        }
    }
}
#endif
