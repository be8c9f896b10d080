using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Controls
{
    /// <summary>
    /// List box of StiChartConstantLines items: each row shows the line's color and its text with the axis value
    /// (the constant lines editor shows the selected line in the property grid).
    /// </summary>
    public sealed class StiChartConstantLineListBox : StiItemListBox
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Items.Count == 0)
                StiListBoxPainter.PaintLabel(e.Graphics, ClientRectangle, Loc.GetMain("NoElements"));

            for (var index = 0; index < Items.Count; index++)
                OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, GetItemRectangle(index), index, DrawItemState.Default));
        }

        protected override void OnPaintBackground(PaintEventArgs e)
            => StiListBoxPainter.PaintBorder(e.Graphics, ClientRectangle, Items.Count, false, false);

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            var item = e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] as StiChartConstantLines : null;
            if (item == null)
                return;

            var r = e.Bounds;
            r.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);
            StiButtonHelper.DrawButtonBackground(e.Graphics, r, StiControlPaint.GetItemBackground(SelectedIndex == e.Index, false, Focused), StiUX.DefaultItemCornerRadius);

            var lineRect = new Rectangle(r.X + StiScaleUI.I5, r.Y + r.Height / 2 - StiScaleUI.I1, StiScaleUI.I(20), StiScaleUI.I2);
            StiDrawing.FillRectangle(e.Graphics, item.LineColor, lineRect);

            var title = string.IsNullOrWhiteSpace(item.Text) ? $"({Loc.Get("Chart", "ConstantLine")})" : item.Text;
            var textRect = new Rectangle(lineRect.Right + StiScaleUI.I5, r.Y, r.Right - lineRect.Right - StiScaleUI.I5, r.Height);
            TextRenderer.DrawText(e.Graphics, $"{title} = {item.AxisValue}", Font, textRect, StiUX.Foreground,
                TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Invalidate();
        }
    }
}
