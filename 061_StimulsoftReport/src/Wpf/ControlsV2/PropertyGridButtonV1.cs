/*
 * A button with a CornerRadius dependency property that loads its theme in default mode when
 * created. On Windows 11 it uses a scaled border and a corner radius of 2 instead of the default
 * 1.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class PropertyGridButtonV1 : Button, IStiWpfV2Control
    {
        #region DependencyProperty
        /// <summary>
        /// The default radius of 1 is kept on systems other than Windows 11.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(PropertyGridButtonV1),
            new PropertyMetadata(new CornerRadius(1)));
		#endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridButtonV1;
        }
		#endregion

		public PropertyGridButtonV1()
        {
            // In the designer, neither the theme nor the Windows 11 sizing is applied.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
                SetValue(CornerRadiusProperty, new CornerRadius(2));
            }
        }
    }
}
