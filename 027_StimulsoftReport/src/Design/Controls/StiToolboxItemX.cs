/*
 * Toolbox button item with fixed scaled padding of three units horizontally and eight vertically,
 * and it ignores any assignment to either padding. It reports no expand part of its own and draws
 * its corner arrow only when the base class reports one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiToolboxItemX : StiButtonItemX
    {
        public override bool HasExpandPart => false;

        protected override void PaintArrow(ItemPaintArgs e)
        {
            if (!base.HasExpandPart) return;
            var g = e.Graphics;
            var rect = this.Bounds;
            // Shrinks the item bounds by three scaled units on each side so the arrow sits inside
            // the corner.
            rect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);

            StiButtonHelper.DrawBottomRightEdgeArrow(g, rect, this.Enabled);
        }

        public StiToolboxItemX() { }

        public StiToolboxItemX(string text)
            : base(text)
        {
        }

        public override int HorizontalPadding
        {
            get { return StiScaleUI.I3; }
            set { }
        }

        public override int VerticalPadding
        {
            get { return StiScaleUI.I8; }
            set { }
        }
    }
}
