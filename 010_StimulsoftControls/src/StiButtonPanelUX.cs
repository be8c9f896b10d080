/*
 * Provides a group line whose background always reports the theme's dark background. Assigned
 * colours are dropped in the dark theme, and in the light theme they reach the base but the getter
 * still returns BackgroundDark.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiButtonPanelUX : StiGroupLine
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return StiUX.BackgroundDark;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }
        #endregion

        public StiButtonPanelUX()
        {
            // Writes the base property directly, because the overridden setter would drop the
            // value in the dark theme.
            base.BackColor = StiUX.BackgroundDark;
        }

    }
}
