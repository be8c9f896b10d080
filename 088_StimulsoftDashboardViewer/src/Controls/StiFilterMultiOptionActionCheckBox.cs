/*
 * Check box drawn as a push-style toggle button with automatic sizing turned off, so its size
 * stays as assigned; its tooltip is refreshed once, after these settings are applied.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;


namespace Stimulsoft.Dashboard.Viewer.Controls
{
    #region StiFilterMultiOptionActionCheckBox
    [ToolboxItem(false)]
    public class StiFilterMultiOptionActionCheckBox : StiActionCheckBox
    {
        public StiFilterMultiOptionActionCheckBox(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            Appearance = Appearance.Button;

            AutoSize = false;
            RefreshToolTip();
        }
    }
    #endregion
}
