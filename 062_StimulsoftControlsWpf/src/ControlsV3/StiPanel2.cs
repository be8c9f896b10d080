/*
 * A themed ContentControl that carries a CornerRadius and a TransparentMode flag as dependency
 * properties, so styles and bindings can set both.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiPanel2 : ContentControl, IStiWpfV3Control
    {
        #region Properties -> CornerRadius
        /// <summary>
        /// No metadata is given, so the default is zero on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiPanel2), null);

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion

        #region Properties -> TransparentMode
        /// <summary>
        /// Registered with nameof, so renaming the property keeps the registered name in step. With
        /// no metadata, the flag starts as false.
        /// </summary>
        public static readonly DependencyProperty TransparentModeProperty = DependencyProperty.Register(nameof(TransparentMode), typeof(bool), typeof(StiPanel2), null);

        public bool TransparentMode
        {
            get { return (bool)GetValue(TransparentModeProperty); }
            set { SetValue(TransparentModeProperty, value); }
        }
        #endregion

        public StiPanel2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiPanel2;
        }
    }
}
