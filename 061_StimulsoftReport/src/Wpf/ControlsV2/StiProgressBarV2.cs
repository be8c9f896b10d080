/*
 * Progress bar that, outside the designer, loads its Default-mode V2 theme when constructed and
 * reports StiWpfV2ControlID.StiProgressBarV2.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiProgressBarV2 : ProgressBar, IStiWpfV2Control
    {
        public StiProgressBarV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiProgressBarV2;
        }
    }
}
