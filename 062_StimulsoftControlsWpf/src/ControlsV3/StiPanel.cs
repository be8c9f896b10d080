/*
 * A themed ContentControl whose only addition is a CornerRadius dependency property that styles
 * and bindings can set.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiPanel : ContentControl, IStiWpfV3Control
    {
        #region Properties -> CornerRadius
        /// <summary>
        /// With no metadata, the default is default(CornerRadius), which is zero on all four
        /// corners.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiPanel), null);

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion

        public StiPanel()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiPanel;
        }
    }
}
