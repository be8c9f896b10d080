using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public sealed class StiCheckBoxComponent : Control
    {
        #region Events

        /// <summary>
        /// Raised only by the click and key handlers, after Checked has flipped.
        /// </summary>
        public event EventHandler CheckedChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Assigning this directly neither raises CheckedChanged nor repaints; only the input
        /// handlers do both.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Checked
        {
            get;
            set;
        }

        [Category("Stimulsoft")]
        [DefaultValue(typeof(StiCheckValueStyle), "None")]
        public StiCheckValueStyle CheckStyleForTrue
        {
            get;
            set;
        } = StiCheckValueStyle.None;

        [Category("Stimulsoft")]
        [DefaultValue(typeof(StiCheckValueStyle), "None")]
        public StiCheckValueStyle CheckStyleForFalse
        {
            get;
            set;
        } = StiCheckValueStyle.None;

        /// <summary>
        /// Used as the contour pen width around the glyph.
        /// </summary>
        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public double SizeValue
        {
            get;
            set;
        } = 0;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Stimulsoft")]
        public StiBrush TextBrush
        {
            get;
            set;
        } = new StiEmptyBrush();

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ContourColor
        {
            get;
            set;
        } = Color.Transparent;

        #endregion

        #region Methods

        /// <summary>
        /// A None style draws nothing. The graphics state is saved before clipping to rect, so
        /// Restore later undoes both the clip and the translation; SmoothingMode is restored
        /// separately.
        /// </summary>
        private void DrawCheckStyle(Graphics g, RectangleD rect)
        {
            var style = Checked ? CheckStyleForTrue : CheckStyleForFalse;
            if (style == StiCheckValueStyle.None) return;

            var old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            var gs = g.Save();
            g.SetClip(rect.ToRectangleF(), CombineMode.Intersect);

            using (var sf = new StringFormat())
            {
                var ch = ' ';
                string font = null;


                #region Set char and font

                // Each style maps to a glyph code and a symbol font name; a style with no case
                // leaves font null.
                switch (style)
                {
                    case StiCheckValueStyle.Cross:
                        ch = (char)251;
                        font = "Wingdings";
                        break;

                    case StiCheckValueStyle.Check:
                        ch = (char)252;
                        font = "Wingdings";
                        break;

                    case StiCheckValueStyle.CrossRectangle:
                        ch = (char)253;
                        font = "Wingdings";
                        break;

                    case StiCheckValueStyle.CheckRectangle:
                        ch = (char)254;
                        font = "Wingdings";
                        break;

                    case StiCheckValueStyle.CrossCircle:
                        ch = (char)86;
                        font = "Wingdings 2";
                        break;

                    case StiCheckValueStyle.DotCircle:
                        ch = (char)164;
                        font = "Wingdings";
                        break;

                    case StiCheckValueStyle.DotRectangle:
                        ch = (char)169;
                        font = "Wingdings 2";
                        break;

                    case StiCheckValueStyle.NoneCircle:
                        ch = (char)161;
                        font = "Wingdings";
                        break;

                    case StiCheckValueStyle.NoneRectangle:
                        ch = (char)168;
                        font = "Wingdings";
                        break;
                }
                #endregion

                // Failures while building or drawing the glyph are swallowed, leaving only the
                // background.
                try
                {
                    using (var fontFamily = new FontFamily(font))
                    {
                        // The glyph is drawn only when the family reports exactly the requested
                        // name; otherwise nothing is drawn.
                        if (fontFamily.GetName(0) == font)
                        {
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                // The em size is the smaller side of rect, so the glyph fits
                                // inside a square region.
                                path.AddString(ch.ToString(), fontFamily, 0, Math.Min((float)rect.Height, (float)rect.Width),
                                    new RectangleF(0, 0, (float)rect.Width, (float)rect.Height), sf);

                                RectangleF bounds = path.GetBounds();
                                // Offsets center the glyph's actual bounds. Example: a 20x20 rect
                                // with bounds left 3, top 5, width 12, height 10 gives deltaX
                                // (20-12)/2-3 = 1 and deltaY (20-10)/2-5 = 0.
                                var deltaX = ((float)rect.Width - bounds.Width) / 2 - bounds.Left;
                                var deltaY = ((float)rect.Height - bounds.Height) / 2 - bounds.Top;

                                g.TranslateTransform((float)rect.X + deltaX, (float)rect.Y + deltaY);

                                // The brush is built for the glyph bounds so gradient or texture
                                // brushes span the symbol.
                                using (var brush = StiBrush.GetBrush(TextBrush, bounds))
                                {
                                    g.FillPath(brush, path);
                                }

                                using (var pen = new Pen(ContourColor))
                                {
                                    pen.Width = (float)SizeValue;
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

            g.Restore(gs);
            g.SmoothingMode = old;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Background and glyph always cover the full control size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var rect = new RectangleD(0, 0, Width, Height);
            using (SolidBrush sb = new SolidBrush(BackColor))
            {
                g.FillRectangle(sb, rect.ToRectangle());
            }

            DrawCheckStyle(g, rect);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            Checked = !Checked;

            CheckedChanged?.Invoke(this, EventArgs.Empty);

            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            var key = e.KeyCode;

            // Return and Space are marked handled so they are not processed further.
            if (key == Keys.Return || key == Keys.Space)
            {
                e.Handled = true;

                Checked = !Checked;

                CheckedChanged?.Invoke(this, EventArgs.Empty);

                Invalidate();
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// ResizeRedraw repaints the whole control on resize so the glyph rescales, and
        /// SupportsTransparentBackColor lets BackColor be transparent.
        /// </summary>
        public StiCheckBoxComponent()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, false);
            SetStyle(ControlStyles.Opaque, false);
        }
        #endregion
    }
}
