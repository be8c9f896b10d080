/*
 * Separator that reports its V2 control ID and exposes SeparatorSize, which defaults to 1. Outside
 * design mode its constructor calls LoadControlTheme and, on Windows 11 only, replaces
 * SeparatorSize with StiScale.ScaleThickness.
 */
#region Usings
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonGroupSeparator : Separator, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty SeparatorSizeProperty =
            DependencyProperty.Register("SeparatorSize", typeof(double), typeof(RibbonGroupSeparator), new PropertyMetadata(1d));
        #endregion
        #region Methods

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonGroupSeparator;
        }
        #endregion

        #region Constructors
        public RibbonGroupSeparator()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // Not reached in design mode, so the designer always sees the default size of 1.
            if (StiOSVersion.IsWindows11())
            {
                this.SetValue(SeparatorSizeProperty, StiScale.ScaleThickness);
            }
        }
        #endregion
    }
}
