/*
 * Toolbox bar built on the DotNetBar Bar that draws no bar border, because its PaintBarBorder
 * override paints nothing. It also does nothing when asked to refresh theme colors.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiToolboxBarX : Bar, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl.Methods
        public void RefreshThemeColors()
        {
        }
        #endregion

        protected override void PaintBarBorder(Graphics g)
        {
        }

        public StiToolboxBarX()
        {
        }
    }
}
