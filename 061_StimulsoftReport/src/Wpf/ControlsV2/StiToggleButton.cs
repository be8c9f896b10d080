/*
 * A toggle button that, like StiButton, sets its border to StiScale.ScaleThickness and its
 * CornerRadius dependency property to 2 on Windows 11; on other systems CornerRadius stays 0.
 * Design mode skips the theme and this setup. GetV2ID is virtual so subclasses can report their
 * own identifier.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A control that allows a user to switch between three states: checked, unchecked, and indeterminate.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiToggleButton : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiToggleButton), new PropertyMetadata(new CornerRadius(0)));
        #endregion

        #region Methods
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiToggleButton;
        }
        #endregion

        #region Constructors
        public StiToggleButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            if (StiOSVersion.IsWindows11())
            {
                BorderThickness = new Thickness(StiScale.ScaleThickness);
                // Set as a local value, so it outranks any CornerRadius a style provides.
                SetValue(CornerRadiusProperty, new CornerRadius(2));
            }
        }
        #endregion
    }
}
