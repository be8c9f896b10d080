/*
 * A DotNetBar context menu bar that takes part in the visual-theme interface, but whose
 * RefreshThemeColors does nothing, so its colors stay unchanged.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiContextMenuBarX : ContextMenuBar, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        public void RefreshThemeColors()
        {
        }
        #endregion

        #region Ctor
        public StiContextMenuBarX() : base()
        {
        }
        #endregion
    }
}
