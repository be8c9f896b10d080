/*
 * A label that recolors itself on hover like a link. Entering sets the theme's hover link color in
 * dark themes, or blue otherwise. Leaving sets the theme's link color or dim gray.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiSampleLabelUX : Label
    {
        #region Events Override
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.ForeColor = StiUX.IsDark ? StiUX.HyperlinkMouseOver : Color.Blue;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.ForeColor = StiUX.IsDark ? StiUX.Hyperlink : Color.DimGray;
        }
        #endregion
    }
}
