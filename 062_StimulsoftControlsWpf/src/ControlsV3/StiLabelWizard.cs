/*
 * Builds a TextBlock that passes itself to StiWpfV3ThemeHelper.LoadControlTheme during
 * construction and reports the StiLabelWizard control ID.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiLabelWizard : System.Windows.Controls.TextBlock, IStiWpfV3Control
    {
        public StiLabelWizard()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiLabelWizard;
        }
    }
}
