/*
 * LinkLabel that reports StiUX.Foreground as its text color in dark mode, ignoring assigned colors
 * there, and uses the StiUX hyperlink colors for its links.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;


namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiLinkLabelUX : LinkLabel
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get => StiUX.IsDark ? StiUX.Foreground : base.ForeColor;
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }
        #endregion
        public StiLinkLabelUX()
        {
            // Link colors are chosen once, at construction, so a later theme switch does not
            // change them.
            if (StiUX.IsDark)
            {
                this.LinkColor = StiUX.Hyperlink;
                this.ActiveLinkColor = StiUX.HyperlinkMouseOver;
            }
        }
    }
}
