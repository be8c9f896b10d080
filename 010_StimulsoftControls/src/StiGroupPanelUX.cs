/*
 * StiGroupLine variant whose BackColor always reads StiUX.Background. It accepts assigned colors
 * only outside dark mode and is hidden from the designer, so the theme color is not serialized.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;


namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiGroupPanelUX : StiGroupLine
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get => StiUX.Background;
            set
            {
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }
    }
}
