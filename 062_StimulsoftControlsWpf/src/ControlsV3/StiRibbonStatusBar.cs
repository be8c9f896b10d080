/*
 * A sealed themed ContentControl that exposes a CornerRadius dependency property and reports the
 * StiRibbonStatusBar id.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiRibbonStatusBar : ContentControl, IStiWpfV3Control
    {
        #region Properties -> CornerRadius
        /// <summary>
        /// The default is given explicitly as new CornerRadius(0), zero on all four corners, which
        /// is the same value a registration without metadata would yield.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiRibbonStatusBar), new PropertyMetadata(new CornerRadius(0)));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion

        public StiRibbonStatusBar()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonStatusBar;
        }
    }
}
