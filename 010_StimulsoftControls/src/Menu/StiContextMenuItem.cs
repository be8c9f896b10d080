/*
 * Menu item that draws itself completely instead of relying on the tool strip renderer.
 * Background, icon, text, check and submenu arrow are painted in that order into one shared
 * content rectangle. Colours are chosen by UITheme first and then by the dark or light palette.
 * Dark mode is read from the parent StiContextMenu or, for submenu items, from owner items up the
 * chain. Hover colours apply only when the item is both selected and enabled. Each helper that
 * changes Graphics state (clip or smoothing) restores it, so later steps draw unaffected.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public class StiContextMenuItem : ToolStripMenuItem
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UITheme { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDarkMode
        {
            get
            {
                // The direct parent is checked first, then the owner item, so a nested item
                // inherits the setting from its top menu through the chain. An item with neither
                // reports false and uses the light palette.
                if (this.Parent is StiContextMenu)
                {
                    return (this.Parent as StiContextMenu).IsDarkMode;
                }
                else if (this.OwnerItem is StiContextMenuItem)
                {
                    return (this.OwnerItem as StiContextMenuItem).IsDarkMode;
                }

                return false;
            }
        }

        protected override Padding DefaultPadding
        {
            get
            {
                int i1_1 = StiScaleUI.I1 * StiScaleUI.I1;
                return new Padding(StiScaleUI.I1, i1_1, StiScaleUI.I1, i1_1);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;

            var rect = base.ContentRectangle;
            // Inflate grows every side by one, then X + 1 and Width - 1 take the extra left pixel
            // back. For example, a content rectangle of (10, 5, 100, 20) becomes (10, 4, 101, 22).
            rect.Inflate(1, 1);
            rect.X += 1;
            rect.Width -= 1;

            // The background is painted first so that everything after it draws on top. The check
            // is drawn after the text, in the space the text leaves free on the left.
            this.PaintBackground(g, rect);
            this.PaintIcon(g, rect);
            this.PaintText(g, rect);
            this.PaintCheck(g, rect);
            this.PaintNestedIndicator(g, rect);
        }

        private void PaintBackground(Graphics g, Rectangle rect)
        {
            StiDrawing.FillRectangle(g, GetBackground(), rect);
        }

        private void PaintIcon(Graphics g, Rectangle rect)
        {
            if (this.Image == null)
                return;

            // The icon sits XXI(2) from the left edge, is centred vertically and is drawn at the
            // image's own pixel size.
            int b_2 = StiScaleUI.XXI(2);

            var iconRect = new Rectangle(
                rect.X + b_2,
                rect.Y + (rect.Height - this.Image.Height) / 2,
                this.Image.Width,
                this.Image.Height);

            g.DrawImage(this.Image, iconRect);
        }

        private void PaintText(Graphics g, Rectangle rect)
        {
            if (string.IsNullOrEmpty(this.Text))
                return;

            var state = g.Save();

            // The text starts XXI(20) from the left, which leaves room for the icon or check. It
            // also keeps a gap on the right.
            int tx200 = StiScaleUI.XXI(20);

            var textRect = new Rectangle(
                rect.X + tx200,
                rect.Y,
                rect.Width - tx200 - StiScaleUI.I2,
                rect.Height - 1);

            try
            {
                // The clip stops long text from spilling past textRect. The Restore call in
                // finally removes the clip even if drawing throws.
                g.SetClip(textRect);

                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
                TextRenderer.DrawText(g, this.Text, this.Font, textRect, this.GetTextColor(), flags);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private void PaintNestedIndicator(Graphics g, Rectangle rect)
        {
            if (this.DropDownItems.Count == 0)
                return;

            // The arrow area is first a square as tall as the row at its right edge. A box
            // StiScaleUI.I8 wide and high is then centred inside that square.
            rect = new Rectangle(
                rect.Right - rect.Height,
                rect.Y,
                rect.Height,
                rect.Height);

            rect = new Rectangle(
                rect.X + (rect.Width - StiScaleUI.I8) / 2,
                rect.Y + (rect.Height - StiScaleUI.I8) / 2,
                StiScaleUI.I8,
                StiScaleUI.I8);

            var p1 = new Point(rect.X, rect.Y);
            var p2 = new Point(rect.X, rect.Bottom);
            // These points form a triangle pointing right: a full-height left edge and a tip at
            // two thirds of the width, halfway down. For example, an 8 by 8 box at (0, 0) gives
            // (0, 0), (0, 8) and (6, 4).
            var p3 = new Point(rect.Right - rect.Width / 3, rect.Y + rect.Height / 2);

            var oldMode = g.SmoothingMode;

            try
            {
                using (var brush = new SolidBrush(GetIndicatorColor()))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPolygon(brush, new[] { p1, p2, p3 });
                }
            }
            finally
            {
                g.SmoothingMode = oldMode;
            }
        }

        private void PaintCheck(Graphics g, Rectangle rect)
        {
            // For an unchecked item nothing is drawn.
            if (this.CheckState == CheckState.Checked)
            {
                PaintCheckState(g, rect);
            }
            else if (this.CheckState == CheckState.Indeterminate)
            {
                PaintIndeterminateState(g, rect);
            }
        }

        private void PaintCheckState(Graphics g, Rectangle rect)
        {
            rect = new Rectangle(
                rect.X + StiScaleUI.I3,
                rect.Y + (rect.Height - StiScaleUI.I10) / 2,
                StiScaleUI.I12,
                StiScaleUI.I10);

            var p1 = new Point(rect.X, rect.Y + (rect.Height / 2));
            // The mark runs from the left middle down to a bottom point at width / 2.4, then up to
            // the top right. For example, a 24 by 20 box at (0, 0) gives (0, 10), (10, 20) and
            // (24, 0).
            var p2 = new Point(rect.X + (int)(rect.Width / 2.4f), rect.Bottom);
            var p3 = new Point(rect.Right, rect.Y);

            var oldMode = g.SmoothingMode;

            try
            {
                using (var pen = new Pen(GetIndicatorColor()))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    pen.Width = 1.8f;
                    pen.Alignment = PenAlignment.Outset;
                    pen.DashCap = DashCap.Triangle;

                    g.DrawLines(pen, new[] { p1, p2, p3 });
                }
            }
            finally
            {
                g.SmoothingMode = oldMode;
            }
        }

        private void PaintIndeterminateState(Graphics g, Rectangle rect)
        {
            rect = new Rectangle(
                rect.X + StiScaleUI.I3,
                rect.Y + (rect.Height - StiScaleUI.I10) / 2,
                StiScaleUI.I10,
                StiScaleUI.I10);

            var r2 = rect;
            // The inner rectangle is shrunk by StiScaleUI.I2 on each side, and a horizontal line
            // is drawn across its middle inside the outer square. This path leaves the smoothing
            // mode as it is.
            r2.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

            var p1 = new Point(r2.X, r2.Y + r2.Height / 2);
            var p2 = new Point(r2.Right, r2.Y + r2.Height / 2);

            using (var pen = new Pen(GetIndicatorColor()))
            {
                g.DrawLine(pen, p1, p2);
                g.DrawRectangle(pen, rect);
            }
        }

        private Color GetBackground()
        {
            if (UITheme)
            {
                // A selected item that is disabled keeps the normal background, so it shows no
                // hover highlight. GetBackground applies this rule in all three palettes.
                if (!this.Selected || !this.Enabled)
                    return StiUX.ItemBackground;

                else
                    return StiUX.ItemBackgroundMouseOver;
            }

            if (IsDarkMode)
            {
                if (!this.Selected || !this.Enabled)
                    return StiColor.Get("2b2b2b");

                else
                    return StiColor.Get("414141");
            }
            else
            {
                if (!this.Selected || !this.Enabled)
                    return StiColor.Get("ffffff");

                else
                    return StiColor.Get("e2e2e2");
            }
        }

        private Color GetIndicatorColor()
        {
            if (UITheme)
                return StiUX.ItemForeground;

            if (!IsDarkMode)
                return StiColor.Get("333333");

            else
                return StiColor.Get("f8f8f8");
        }

        private Color GetTextColor()
        {
            if (UITheme)
            {
                // Only the text has a disabled colour. The check and arrow use GetIndicatorColor
                // whatever the value of Enabled.
                return this.Enabled ? 
                    StiUX.ItemForeground : StiUX.ItemForegroundDisabled;
            }

            if (IsDarkMode)
            {
                return this.Enabled ?
                    StiColor.Get("f8f8f8") : StiColor.Get("a8a8a8");
            }
            else
            {
                return this.Enabled ?
                    StiColor.Get("333333") : StiColor.Get("777777");
            }
        }

        public StiContextMenuItem()
        {
        }

        public StiContextMenuItem(string text) : base(text)
        {
        }

        public StiContextMenuItem(string text, Image image, EventHandler onClick) : base(text, image, onClick)
        {
        }

        /// <summary>
        /// The base constructor has no tag parameter, so the tag is assigned after it runs.
        /// </summary>
        public StiContextMenuItem(string text, Image image, object tag, EventHandler onClick) : base(text, image, onClick)
        {
            this.Tag = tag;
        }
    }
}
