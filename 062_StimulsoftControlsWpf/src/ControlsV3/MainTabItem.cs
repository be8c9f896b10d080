using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A tab of MainTabControl (the designer's page, code and preview tabs): its header is checked like a
    /// radio button, its Body is what the tab control shows while it is checked.
    /// </summary>
    [DesignTimeVisible(false), ContentProperty("Body"), DefaultProperty("Body")]
    public sealed class MainTabItem : RadioButton, IStiWpfV3Control
    {
        #region Fields
        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
            "Body", typeof(UIElement), typeof(MainTabItem), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(MainTabItem));

        internal MainTabControl parentTabControl;
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.MainTabItem;
        }
        #endregion

        #region Properties
        public UIElement Body
        {
            get => (UIElement)GetValue(BodyProperty);
            set => SetValue(BodyProperty, value);
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
        #endregion

        #region Constructors
        public MainTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
