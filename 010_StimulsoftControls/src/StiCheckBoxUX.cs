/*
 * Provides a check box whose text colour follows the theme. In the dark theme ForeColor always
 * returns InputForeground and ignores assignments, while in the light theme it acts as a normal
 * CheckBox.
 */
#region Using directives

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

#endregion Using directives

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiCheckBoxUX : CheckBox
    {
        #region Properties.Override
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                if (!StiUX.IsDark)
                    return base.ForeColor;

                return StiUX.InputForeground;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }
        #endregion
    }
}
