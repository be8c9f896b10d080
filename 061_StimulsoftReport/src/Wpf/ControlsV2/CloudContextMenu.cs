using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class CloudContextMenu : StiContextMenu
    {
        #region Properties
        public static readonly DependencyProperty ShowBottomProperty = DependencyProperty.Register("ShowBottom", typeof(Visibility), typeof(CloudContextMenu), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowBottom
        {
            get
            {
                return (Visibility)GetValue(ShowBottomProperty);
            }
            set
            {
                SetValue(ShowBottomProperty, value);
            }
        }

        public static readonly DependencyProperty TopContentProperty = DependencyProperty.Register("TopContent", typeof(object), typeof(CloudContextMenu));

        public object TopContent
        {
            get
            {
                return GetValue(TopContentProperty);
            }
            set
            {
                SetValue(TopContentProperty, value);
            }
        }
        public static readonly DependencyProperty IconBackgroundVisibilityProperty = DependencyProperty.Register("IconBackgroundVisibility", typeof(Visibility), typeof(CloudContextMenu), new PropertyMetadata(Visibility.Visible));

        public Visibility IconBackgroundVisibility
        {
            get
            {
                return (Visibility)GetValue(IconBackgroundVisibilityProperty);
            }
            set
            {
                SetValue(IconBackgroundVisibilityProperty, value);
            }
        }
        #endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CloudContextMenu;
        }
        #endregion
    }
}
