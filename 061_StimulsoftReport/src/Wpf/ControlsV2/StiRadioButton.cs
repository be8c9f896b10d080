/*
 * A base radio button loads its theme in Win11 mode and exposes a StrokeThickness dependency
 * property. On Windows 11 it sets both its border thickness and StrokeThickness to the scaled
 * thickness. Subclasses override GetV2ID to report their own control ID.
 */
#pragma warning disable CS1591
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiRadioButton : System.Windows.Controls.RadioButton, IStiWpfV2Control
    {
        #region Properties
        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        /// <summary>
        /// StrokeThickness defaults to 1.0 and is changed only by the constructor on Windows 11.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StrokeThicknessProperty = System.Windows.DependencyProperty.Register("StrokeThickness", typeof(double), typeof(StiRadioButton),
            new FrameworkPropertyMetadata(1.0));
        #endregion

        #region Methods
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRadioButton;
        }
        #endregion

        public StiRadioButton()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);

            // Outside Windows 11 the default border thickness and the 1.0 stroke are kept.
            if (Stimulsoft.Base.Helpers.StiOSVersion.IsWindows11())
            {
                BorderThickness = new Thickness(StiScale.ScaleThickness);
                // Using the same scaled value for border and stroke keeps the two equal.
                SetValue(StrokeThicknessProperty, StiScale.ScaleThickness);
            }
        }
    }
}
#pragma warning restore CS1591
