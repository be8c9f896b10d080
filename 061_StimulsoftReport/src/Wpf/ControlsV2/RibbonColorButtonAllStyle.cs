/*
 * Repeat button, which raises Click repeatedly while held down, that reports its V2 control ID and
 * loads its default-mode theme unless created in a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonColorButtonAllStyle : RepeatButton, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonColorButtonAllStyle;
        #endregion

        public RibbonColorButtonAllStyle()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
