/*
 * Repeat button, firing Click repeatedly while held, that returns its V2 control ID and applies
 * its default-mode theme when not constructed in a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonColorButtonCenterStyle : RepeatButton, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonColorButtonCenterStyle;
        #endregion

        public RibbonColorButtonCenterStyle()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
