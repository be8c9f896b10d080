using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public sealed class StiCheckBoxComponent : Control
    {
        /// <summary>
        /// Outline colour for the glyph; the transparent default leaves the outline invisible.
        /// </summary>
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ContourColor { get; set; } = Color.Transparent;

        [Category("Stimulsoft")]
        [DefaultValue(StiCheckValueStyle.None)]
        public StiCheckValueStyle CheckStyleForTrue { get; set; } = StiCheckValueStyle.None;

        [Category("Stimulsoft")]
        [DefaultValue(StiCheckValueStyle.None)]
        public StiCheckValueStyle CheckStyleForFalse { get; set; } = StiCheckValueStyle.None;

        /// <summary>
        /// Converted to a GDI brush sized to the glyph bounds on every paint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Stimulsoft")]
        public StiBrush TextBrush { get; set; } = new StiEmptyBrush();

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Checked { get; set; }

        /// <summary>
        /// Used as the outline pen width.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(0)]
        public double SizeValue { get; set; }

        /// <summary>
        /// Raised only from the click and key handlers, after Checked has been flipped.
        /// </summary>
        public event EventHandler CheckedChanged;

        void DrawCheckStyle(Graphics g, RectangleD rect)
        {
            // The None case returns before any graphics state is changed, so there is nothing to
            // restore.
            StiCheckValueStyle style = Checked ? CheckStyleForTrue : CheckStyleForFalse;
            if (style == StiCheckValueStyle.None)
                return;
            var saveMode = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;            
            // The saved state covers clip and transform, so the clip and TranslateTransform below
            // are undone by Restore; smoothing is saved separately.
            var saveState = g.Save();
            g.SetClip(rect.ToRectangleF(), System.Drawing.Drawing2D.CombineMode.Intersect);
            using (var stringFormat = new StringFormat())
            {   
                char symbol = ' ';
                string fontName = null;
                // Each style maps to one character in a named symbol font. A style not listed
                // leaves fontName null.
                switch(style)
                {
                    case StiCheckValueStyle.Cross:
                        symbol = 'û';
                        fontName = "Wingdings";
                        break;
                    case StiCheckValueStyle.Check:
                        symbol = 'ü';
                        fontName = "Wingdings";
                        break;
                    case StiCheckValueStyle.CrossRectangle:
                        symbol = 'ý';
                        fontName = "Wingdings";
                        break;
                    case StiCheckValueStyle.CheckRectangle:
                        symbol = 'þ';
                        fontName = "Wingdings";
                        break;
                    case StiCheckValueStyle.CrossCircle:
                        symbol = 'V';
                        fontName = "Wingdings 2";
                        break;
                    case StiCheckValueStyle.DotCircle:
                        symbol = '¤';
                        fontName = "Wingdings";
                        break;
                    case StiCheckValueStyle.DotRectangle:
                        symbol = '©';
                        fontName = "Wingdings 2";
                        break;
                    case StiCheckValueStyle.NoneCircle:
                        symbol = '¡';
                        fontName = "Wingdings";
                        break;
                    case StiCheckValueStyle.NoneRectangle:
                        symbol = '¨';
                        fontName = "Wingdings";
                        break; 
                }
                // Any exception from font lookup or glyph drawing is swallowed, leaving only the
                // background.
                try
                {
                    using (var fontFamily = new FontFamily(fontName))
                    {
                        // The glyph is drawn only when the family reports exactly the requested
                        // name.
                        if (fontFamily.GetName(0) == fontName)
                        {
                            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
                            {
                                // The em size is the shorter side, so a 20×30 area gives size 20.
                                // The layout box sits at the origin, and translation places it
                                // afterwards.
                                path.AddString(
                                    symbol.ToString(),
                                    fontFamily,
                                    (int)FontStyle.Regular,
                                    Math.Min((float)rect.Height, (float)rect.Width),
                                    new RectangleF(0, 0, (float)rect.Width, (float)rect.Height),
                                    stringFormat);
                                var bounds = path.GetBounds();
                                // Moves the centre of the glyph's bounds to the centre of the
                                // area: width 30, bounds width 18 and Left 3 give (30−18)/2−3 = 3.
                                var xOffset = ((float)rect.Width - bounds.Width) / 2 - bounds.Left;
                                var yOffset = ((float)rect.Height - bounds.Height) / 2 - bounds.Top;

                                g.TranslateTransform((float)rect.X + xOffset, (float)rect.Y + yOffset);

                                // The brush is built from the glyph bounds so a patterned or
                                // gradient brush spans the glyph itself.
                                using (var brush = StiBrush.GetBrush(this.TextBrush, bounds))
                                {
                                    g.FillPath(brush, path);
                                }

                                using (var pen = new Pen(this.ContourColor))
                                {
                                    pen.Width = (float)this.SizeValue;
                                    g.DrawPath(pen, path);
                                }
                            }
                        }
                    }
                }
                catch
                {

                }
            }
            g.Restore(saveState);
            g.SmoothingMode = saveMode;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            // The whole control is both the background area and the glyph area.
            var rect = new RectangleD(0, 0, Width, Height);
            using (var brush = new SolidBrush(this.BackColor))
            {
                g.FillRectangle(brush, rect.ToRectangle());
            }
            DrawCheckStyle(g, rect);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Any mouse button toggles the state.
            this.Checked = !this.Checked;
            this.CheckedChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }   

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var key = e.KeyCode;
            if (key == Keys.Enter || key == Keys.Space)
            {
                // Marked handled so the key is not processed further.
                e.Handled = true;
                this.Checked = !this.Checked;
                this.CheckedChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public StiCheckBoxComponent()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Lets BackColor be transparent, and ResizeRedraw re-centres and rescales the glyph
            // after a resize.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, false);
            SetStyle(ControlStyles.Opaque, false);
        }
    }
}
