/*
 * A Button that loads the default V2 theme outside design mode and returns its identifier from
 * GetV2ID, which is virtual so subclasses can report their own.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiMathFormulaButton : Button, IStiWpfV2Control
    {
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiMathFormulaButton;
        }

        public StiMathFormulaButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
