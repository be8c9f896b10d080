using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Tree view of the UX controls. It takes the item colours of the current StiUX theme and
    /// takes them again when the system colours change.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTreeViewUX : TreeView, IStiVisualThemeControl
    {
        #region Methods
        public void RefreshThemeColors()
        {
            ForeColor = StiUX.ItemForeground;
            BackColor = StiUX.ItemBackground;
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            RefreshThemeColors();
        }
        #endregion

        public StiTreeViewUX()
        {
            RefreshThemeColors();
        }
    }
}
