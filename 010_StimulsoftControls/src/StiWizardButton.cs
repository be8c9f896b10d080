/*
 * Skips the inherited StiButton border unless ShowBorder is set or the button counts as focused;
 * in those cases the base drawing runs.
 */
using System.ComponentModel;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiWizardButton : StiButton, IStiVisualThemeControl
    {
        #region Methods
        protected override void PaintBorder(System.Drawing.Graphics g)
        {
            if (!ShowBorder && !IsFocused)
                return;

            base.PaintBorder(g);
        }
        #endregion
    }
}
