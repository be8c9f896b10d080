using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A check box of a setup form; requests its own theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class CheckBoxInfo : StiCheckBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.CheckBoxInfo;
        }

        /// <summary>
        /// Sets the hint of the check box (a header line, when given, over the body), shown while the
        /// forms show hints.
        /// </summary>
        public void SetToolTipText(string header, string body)
        {
            if (body == null || !StiOptions.Appearance.ShowFormsHints)
                return;

            var text = string.IsNullOrEmpty(header) ? body : header + "\n" + body;
            this.ToolTip = StiToolTipHelper.Get(text, PlacementMode.Bottom);
        }
    }
}
