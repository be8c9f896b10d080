/*
 * Menu item that paints itself fully: background, optional image, text, check mark or
 * indeterminate box, and a right-pointing triangle when it has sub-items. OnPaint builds one
 * rectangle from ContentRectangle and passes it to each painter in turn, and each painter derives
 * its own sub-rectangle from it. Colors come from UITheme when set, otherwise from IsDarkMode,
 * which is read from the owning StiContextMenu or, inside a submenu, from the parent item. The
 * hover highlight needs Selected and Enabled together.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public class StiContextMenuItem : ToolStripMenuItem
    {
        #region Properties.DataBinding

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UITheme { get; set; }
        /// <summary>
        /// Walks up the chain: if Parent is a StiContextMenu its flag is used; otherwise an
        /// OwnerItem that is a StiContextMenuItem is asked, which repeats the check one level
        /// higher. An item in no such chain reports false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDarkMode => Parent is StiContextMenu ? (Parent as StiContextMenu).IsDarkMode : (OwnerItem is StiContextMenuItem && (OwnerItem as StiContextMenuItem).IsDarkMode);
        #endregion

        #region Properties.Overridden
        protected override Padding DefaultPadding
        {
            get
            {
                // Vertical padding is I1 multiplied by itself; horizontal padding is I1 on each
                // side.
                int doubleMargin = Base.StiScaleUI.I1 * Base.StiScaleUI.I1;
                return new Padding(Base.StiScaleUI.I1, doubleMargin, Base.StiScaleUI.I1, doubleMargin);
            }
        }
        #endregion

        #region Constructors

        public StiContextMenuItem()
        {
        }

        public StiContextMenuItem(string text) : base(text)
        {
        }

        public StiContextMenuItem(string text, System.Drawing.Image image, System.EventHandler onClick) : base(text, image, onClick)
        {
        }

        /// <summary>
        /// The base constructor takes no tag, so Tag is set after it runs.
        /// </summary>
        public StiContextMenuItem(string text, System.Drawing.Image image, object tag, System.EventHandler onClick) : base(text, image, onClick)
        {
            this.Tag = tag;
        }
        #endregion

        #region Methods.Overridden
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = this.ContentRectangle;
            // Grows the area by one pixel on every side and then moves the left edge back:
            // ContentRectangle (4,2,100,20) becomes (3,1,102,22) and then (4,1,101,22), so only
            // the top, bottom and right edges extend.
            rect.Inflate(1, 1);
            rect.X++;
            rect.Width--;

            // Painting order sets layering: the check mark is drawn after the image at nearly the
            // same left offset, so when both exist the check lies over the image.
            PaintBackground(g, rect);
            PaintIcon(g, rect);
            PaintText(g, rect);
            PaintCheck(g, rect);
            PaintNestedIndicator(g, rect);
        }
        #endregion

        #region Methods.Helpers

        private void PaintBackground(Graphics g, Rectangle rect)
        {
            StiDrawing.FillRectangle(g, GetBackground(), rect);
        }

        private void PaintIcon(Graphics g, Rectangle rect)
        {
            if (this.Image == null)
                return;

            int iconSpace = Base.StiScaleUI.XXI(2);

            // The image is drawn at its own size and vertically centered; an image taller than the
            // row gets a negative offset and starts above it.
            Rectangle iconRect = new Rectangle(rect.X + iconSpace, rect.Y + (rect.Height - this.Image.Height) / 2, this.Image.Width, this.Image.Height);
            g.DrawImage(this.Image, iconRect);
        }

        private void PaintText(Graphics g, Rectangle rect)
        {
            if (string.IsNullOrEmpty(Text))
                return;

            // Graphics state is saved so the clip set below is undone in finally even if drawing
            // throws.
            var saveState = g.Save();

            int textSpace = Base.StiScaleUI.XXI(20);
            // Text starts XXI(20) in from the left to leave room for the image or check, and stops
            // I2 before the right edge.
            Rectangle textRect = new Rectangle(rect.X + textSpace, rect.Y, rect.Width - textSpace - Base.StiScaleUI.I2, rect.Height - 1);

            try
            {
                g.SetClip(textRect);
                TextFormatFlags textFormatFlags = TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, Text, this.Font, textRect, GetTextColor(), textFormatFlags);
            }
            finally
            {
                g.Restore(saveState);
            }
        }

        private void PaintNestedIndicator(Graphics g, Rectangle rect)
        {
            if (DropDownItems.Count == 0)
                return;

            // First takes a square of side rect.Height at the right end of the row, then centers
            // an I8 by I8 box inside it.
            rect = new Rectangle(rect.Right - rect.Height, rect.Y, rect.Height, rect.Height);
            rect = new Rectangle(rect.X + (rect.Width - Base.StiScaleUI.I8) / 2, rect.Y + (rect.Height - Base.StiScaleUI.I8) / 2, Base.StiScaleUI.I8, Base.StiScaleUI.I8);

            Point p1 = new Point(rect.X, rect.Y);
            Point p2 = new Point(rect.X, rect.Bottom);
            // The tip sits at two thirds of the box width and half its height, so the triangle
            // points right; p1 and p2 form its left edge.
            Point p3 = new Point(rect.Right - rect.Width / 3, rect.Y + rect.Height / 2);

            // SmoothingMode is restored in finally so antialiasing does not carry over to later
            // painting on the shared Graphics.
            var saveMode = g.SmoothingMode;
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
                g.SmoothingMode = saveMode;
            }
        }

        private void PaintCheck(Graphics g, Rectangle rect)
        {
            // Unchecked draws nothing.
            if (CheckState == CheckState.Checked)
            {
                PaintCheckState(g, rect);
            }
            else if (CheckState == CheckState.Indeterminate)
            {
                PaintIndeterminateState(g, rect);
            }
        }

        private void PaintCheckState(Graphics g, Rectangle rect)
        {
            // An I12 by I10 box, I3 in from the left and vertically centered.
            rect = new Rectangle(rect.X + Base.StiScaleUI.I3, rect.Y + (rect.Height - Base.StiScaleUI.I10) / 2, Base.StiScaleUI.I12, Base.StiScaleUI.I10);

            Point p1 = new Point(rect.X, rect.Y + rect.Height / 2);
            // The low point of the tick sits at width/2.4, truncated: for a box 24 wide it lands
            // 10 from the left.
            Point p2 = new Point(rect.X + (int)(rect.Width / 2.4f), rect.Bottom);
            Point p3 = new Point(rect.Right, rect.Y);

            var saveMode = g.SmoothingMode;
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
                g.SmoothingMode = saveMode;
            }
        }

        private void PaintIndeterminateState(Graphics g, Rectangle rect)
        {
            // A square box; the dash inside is inset by I2 on every side and runs across its
            // vertical middle. Unlike the tick, it is drawn without antialiasing.
            rect = new Rectangle(rect.X + Base.StiScaleUI.I3, rect.Y + (rect.Height - Base.StiScaleUI.I10) / 2, Base.StiScaleUI.I10, Base.StiScaleUI.I10);
            Rectangle checkRect = rect;
            checkRect.Inflate(-Base.StiScaleUI.I2, -Base.StiScaleUI.I2);

            Point p1 = new Point(checkRect.X, checkRect.Y + checkRect.Height / 2);
            Point p2 = new Point(checkRect.Right, checkRect.Y + checkRect.Height / 2);

            using (var indicatorPen = new Pen(GetIndicatorColor()))
            {
                g.DrawLine(indicatorPen, p1, p2);
                g.DrawRectangle(indicatorPen, rect);
            }
        }

        private Color GetBackground()
        {
            // Highlight colors are used only when the item is both Selected and Enabled, so a
            // disabled item never shows hover.
            if(UITheme) return (Selected && Enabled) ? StiUX.ItemBackgroundMouseOver : StiUX.ItemBackground;
            return IsDarkMode ? (Selected && Enabled ? StiColor.Get("414141") : StiColor.Get("2b2b2b")) : (Selected && Enabled ? StiColor.Get("e2e2e2") : StiColor.Get("ffffff"));
        }

        private Color GetIndicatorColor()
        {
            if(UITheme) return StiUX.ItemForeground;
            return IsDarkMode ? StiColor.Get("f8f8f8") : StiColor.Get("333333");
        }

        private Color GetTextColor()
        {
            // Text color depends on Enabled only, not on Selected.
            if(UITheme) return Enabled ? StiUX.ItemForeground : StiUX.ItemForegroundDisabled;
            return IsDarkMode ? (Enabled ? StiColor.Get("f8f8f8") : StiColor.Get("a8a8a8")) : (Enabled ? StiColor.Get("333333") : StiColor.Get("777777"));
        }

        #endregion
    }
}
