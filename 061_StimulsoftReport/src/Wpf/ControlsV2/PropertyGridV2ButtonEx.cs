/*
 * A Button for the property grid that reports its own control identifier and loads the default
 * theme. On Windows 11 it also sets its border thickness from the scaling helper.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2ButtonEx : Button, IStiWpfV2Control
    {
        #region Constructor
        public PropertyGridV2ButtonEx()
        {
            // In design mode both the theme load and the border adjustment below are skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // The border thickness is set only when running on Windows 11. On other systems the
            // border stays as the theme defines it.
            if (StiOSVersion.IsWindows11())
                BorderThickness = new Thickness(StiScale.ScaleThickness);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2ButtonEx;
        }
        #endregion
    }
}
