/*
 * Reuses StiGroupLine's drawing, but its BackColor getter always returns the theme background;
 * assigned values still go to the base property.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiGroupPanel : StiGroupLine
{
    #region !Browsable !DesignerSerializationVisibility
    /// <summary>
    /// !browsable for group panel
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get { return StiUX.Background; }
        set { base.BackColor = value; }
    }
    #endregion
}
