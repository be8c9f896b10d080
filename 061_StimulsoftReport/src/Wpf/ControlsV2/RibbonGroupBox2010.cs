/*
 * GroupBox subclass that reports RibbonGroupBox2010 as its V2 control ID. When not in design mode,
 * its constructor calls StiWpfV2ThemeHelper.LoadControlTheme with the Default mode.
 */
#region Usings
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonGroupBox2010 : GroupBox, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonGroupBox2010;
        }
        #endregion

        #region Constructors
        public RibbonGroupBox2010()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
