/*
 * Owner-drawn WinForms tooltips for charts, hyperlinks and maps, plus two argument types for
 * tree-view events. Each tooltip class sets OwnerDraw and wires two handlers: Popup fixes the
 * window size from the class's own MeasureSize, and Draw then paints into those bounds. The chart
 * and map handlers also clear the drop-shadow bit from the native window class style. The chart
 * tooltip's MeasureSize and OnDraw walk its item list with the same vertical steps, so the
 * measured height fits exactly what is drawn.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
	/// <summary>
	/// Chart tooltip that stacks any number of entries, each a colour swatch with up to five text
	/// lines. Entries added through AddItem stay until ClearItems is called, and ShowToolTip
	/// displays them after a short delay.
	/// </summary>
	[ToolboxItem(false)]
	public class StiChartToolTip : ToolTip
	{
        #region Class
        /// <summary>
        /// One tooltip entry. Color is parsed with ColorTranslator.FromHtml when drawn, and any
        /// empty or null text field is skipped both when measuring and when drawing.
        /// </summary>
        private class TooltipItem
        {
            public string Color { get; set; }

            public string Value { get; set; }

            public string XValue { get; set; }

            public string YValue { get; set; }

            public string Argument { get; set; }

            public string Weight { get; set; }
        }
        #endregion

        #region Methods.DllImport
        /// <summary>
        /// The two user32 imports below read and rewrite the window class style of the tooltip's
        /// native window in OnPopup.
        /// </summary>
        [DllImport("user32.dll")]

		public static extern int GetClassLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]

		public static extern int SetClassLong(IntPtr hWnd, int nIndex, int dwNewLong);
		#endregion

		#region Constants
		/// <summary>
		/// Index passed to GetClassLong and SetClassLong to select the class style value.
		/// </summary>
		public const int GCL_STYLE = -026;
		/// <summary>
		/// Class style bit that OnPopup clears.
		/// </summary>
		public const int CS_DROPSHADOW = 0x20000;
		#endregion

		#region Overloads
        /// <summary>
        /// Setting isDead during disposal stops a pending timer tick from calling Show on a
        /// disposed tooltip.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                this.isDead = true;
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Events
		/// <summary>
		/// Sets the popup size first, so an empty item list yields Size.Empty. The native handle
		/// comes from ToolTip's non-public Handle property through reflection. The drop-shadow bit
		/// is cleared only when present, so SetClassLong runs only when the style actually changes.
		/// A class style applies to every window of that class, not just this one.
		/// </summary>
		private void OnPopup(object sender, PopupEventArgs e)
		{
			e.ToolTipSize = this.MeasureSize();

			var handle = (IntPtr)typeof(ToolTip).GetProperty("Handle", System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.NonPublic).GetValue(this);

			var classStyle = GetClassLong(handle, GCL_STYLE);
			if ((classStyle & CS_DROPSHADOW) == CS_DROPSHADOW)
			{
				classStyle = classStyle & ~CS_DROPSHADOW;

				SetClassLong(handle, GCL_STYLE, classStyle);
			}
		}

        /// <summary>
        /// Shrinks the rectangle on every side by the border thickness minus one, scaled and
        /// rounded up. With a Border.Size of 3 and a scale of 1, the offset is 2 and both width and
        /// height lose 4. With a thickness of 0.5 nothing is subtracted, Math.Ceiling(-0.5) is
        /// zero, and the rectangle is unchanged.
        /// </summary>
        public RectangleD GetBorderContentRect(RectangleD rect, double scale)
        {
            var sizeIncludingSide = GetSizeIncludingSide();
            if (sizeIncludingSide >= 1) sizeIncludingSide--;
            rect.Inflate(Math.Ceiling(-sizeIncludingSide * scale), Math.Ceiling(-sizeIncludingSide * scale));
            return rect;
        }

        /// <summary>
        /// Border thickness used for layout. It is 0 when there is no border, the pen style is None
        /// or no side is drawn. It is 3 for a Double pen, and Border.Size otherwise.
        /// </summary>
        private float GetSizeIncludingSide()
        {
            return this.Border == null || this.Border.Style == StiPenStyle.None
                ? 0
                : this.Border.Style == StiPenStyle.Double
                ? 3
                : this.Border.Side == StiBorderSides.None ? 0
                : (float)this.Border.Size;
        }

        /// <summary>
        /// Background fill passed to the rounded background painter in OnDraw.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBrush Brush { get; set; }

        /// <summary>
        /// iconMargin and iconSize feed only the width formula in MeasureSize, which reserves room
        /// for the swatch beside the bold value line.
        /// </summary>
        private int iconMargin = (int)(10 * StiScaleUI.Factor);

        private Size iconSize = new Size(StiScaleUI.I10, StiScaleUI.I10);

        /// <summary>
        /// Shared by MeasureSize and OnDraw. List order is the top-to-bottom display order.
        /// </summary>
        private List<TooltipItem> tooltipItems = new List<TooltipItem>();

        /// <summary>
        /// Converted to a GDI brush against the border rectangle for each entry while drawing.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiBrush TextBrush { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCornerRadius CornerRadius { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiSimpleBorder Border { get; set; }

        /// <summary>
        /// The string handed to Show by the timer tick in ShowToolTip.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Text { get; set; }

        /// <summary>
        /// Adds one extended window style bit on top of the styles the base ToolTip sets.
        /// </summary>
        protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x00000020;
				return cp;
			}
		}

		/// <summary>
		/// Painting uses a fixed scale of 1. The bounds are shrunk by one pixel in width and height
		/// so the right and bottom edges stay inside the tooltip. The background fills that
		/// rectangle, and the border is drawn on the content rectangle from GetBorderContentRect.
		/// </summary>
		private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            var g = e.Graphics;
            var simpleBorder = this.Border;
            var cornerRadius = this.CornerRadius;
            var brush = this.Brush;

            var scale = 1;
            var rectBorder = e.Bounds;
            rectBorder.Width--;
            rectBorder.Height--;

            StiRoundedBackgroundGdiPainter.PaintBackground(g, rectBorder, simpleBorder, cornerRadius, brush, StiButtonShapeType.Rectangle, true, scale);
            var rectContent = GetBorderContentRect(RectangleD.CreateFromRectangle(rectBorder), scale);
            if (simpleBorder != null)
            {
                StiRoundedBorderGdiPainter.PaintBorder(g, rectContent.ToRectangleF(), simpleBorder, cornerRadius, StiButtonShapeType.Rectangle, scale, false, true);
            }

            // Layout starts 10 units below the top plus the border thickness. The swatch sits at y
            // and the text block starts 5 units above it.
            if (tooltipItems.Count > 0)
            {
                var sizeIncludingSide = (int)GetSizeIncludingSide();
                var y = rectBorder.Y + StiScaleUI.I10 + sizeIncludingSide;

                foreach (var item in this.tooltipItems)
                {
                    // A new solid brush is created from the entry's HTML colour for each swatch
                    // and disposed right after filling.
                    using (var brushColor = new SolidBrush(ColorTranslator.FromHtml(item.Color)))
                    {
                        g.FillRectangle(brushColor, new Rectangle(rectBorder.X + StiScaleUI.I10 + sizeIncludingSide, y, StiScaleUI.I10, StiScaleUI.I10));
                    }

                    // Fonts and the text brush are created and disposed once per entry.
                    using (var fontValue = new Font("Arial", 12, FontStyle.Bold))
                    using (var fontInfo = new Font("Arial", 10))
                    using (var brush1 = StiBrush.GetBrush(this.TextBrush, rectBorder))
                    {
                        // Traced in scaled units for an entry with only Value and Argument: Value
                        // is drawn at y-5, Argument at y+20, and the cursor reaches y+40. The next
                        // entry then starts at y+50.
                        int yChartInfo = y - StiScaleUI.YYI(5);

                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            // The bold value line starts 30 units in, to the right of the swatch.
                            // The remaining lines start 10 units in, under the swatch.
                            g.DrawString(item.Value, fontValue, brush1, new PointF(rectBorder.X + StiScaleUI.XXI(30) + sizeIncludingSide, yChartInfo));
                            yChartInfo += StiScaleUI.YYI(25);
                        }

                        if (!string.IsNullOrEmpty(item.Argument))
                        {
                            g.DrawString(item.Argument, fontInfo, brush1, new PointF(rectBorder.X + StiScaleUI.XXI(10) + sizeIncludingSide, yChartInfo));
                            yChartInfo += StiScaleUI.XXI(20);
                        }

                        if (!string.IsNullOrEmpty(item.XValue))
                        {
                            g.DrawString(item.XValue, fontInfo, brush1, new PointF(rectBorder.X + StiScaleUI.XXI(10) + sizeIncludingSide, yChartInfo));
                            yChartInfo += StiScaleUI.XXI(20);
                        }

                        if (!string.IsNullOrEmpty(item.YValue))
                        {
                            g.DrawString(item.YValue, fontInfo, brush1, new PointF(rectBorder.X + StiScaleUI.XXI(10) + sizeIncludingSide, yChartInfo));
                            yChartInfo += StiScaleUI.XXI(20);
                        }

                        if (!string.IsNullOrEmpty(item.Weight))
                        {
                            g.DrawString(item.Weight, fontInfo, brush1, new PointF(rectBorder.X + StiScaleUI.XXI(10) + sizeIncludingSide, yChartInfo));
                            yChartInfo += StiScaleUI.XXI(20);
                        }

                        // Leaves a 10-unit gap before the next entry. MeasureSize adds the same
                        // gap, so its height covers this trailing space too.
                        y = yChartInfo + StiScaleUI.XXI(10);
                    }
                }
            }
		}
        #endregion
        
		#region Methods
        /// <summary>
        /// Created on the first ShowToolTip call and reused afterwards.
        /// </summary>
        System.Windows.Forms.Timer timerShowing = null;
        /// <summary>
		/// Возможность нельзя показать подсказку, если закрываемый компонент уже не существует, иначе, вылетается ошибка в GetHandle().
		/// </summary>
		bool isDead = false;

		/// <summary>
		/// The latest control and point requested. The timer tick reads them when it fires.
		/// </summary>
		Control showingControl = null;
		PointF showingPoint;

		/// <summary>
		/// The tooltip is shown after a 100 ms delay, so calls that come in quick succession
		/// produce only the last show. The lambda is attached only on first creation, so it
		/// reads the control, text and point stored by the latest call.
		/// </summary>
		public void ShowToolTip(Control control, string text, PointF point)
		{
		    this.Text = text;
		    this.showingControl = control;
		    this.showingPoint = point;

			// Creation is guarded, so exactly one Tick handler is ever attached to the timer.
			if (this.timerShowing == null)
			{
				this.timerShowing = new System.Windows.Forms.Timer();
				this.timerShowing.Interval = 100;
				this.timerShowing.Tick += (c, e) =>
				{
				    // Stopping first makes each Start produce a single tick.
				    this.timerShowing.Stop();
				    try
				    {
				        // Any exception thrown by Show is caught and dropped, so the tick handler
				        // never throws.
				        if (!this.isDead)
				        {
				            this.Show(this.Text, this.showingControl, Point.Ceiling(this.showingPoint));
				        }
				    }
				    catch
				    {
				    }
				};
			}

			this.timerShowing.Start();
		}

        /// <summary>
        /// Measures on a throwaway 1x1 bitmap, since no window graphics exist before Popup. Returns
        /// Size.Empty when there are no entries.
        /// </summary>
        public Size MeasureSize()
        {
            if (!this.tooltipItems.Any())
            {
                return Size.Empty;
            }
            else
            {
                using (var bmp = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(bmp))
                using (var fontValue = new Font("Arial", 12, FontStyle.Bold))
                using (var fontInfo = new Font("Arial", 10))
                {
                    float width = 0;
                    int sizeIncludingSide = (int)GetSizeIncludingSide();
                    int y = StiScaleUI.I10 + sizeIncludingSide;

                    foreach (var item in this.tooltipItems)
                    {
                        var itemSize = new[]
                        {
                            g.MeasureString(item.Value, fontValue),
                            g.MeasureString(item.Argument, fontInfo),
                            g.MeasureString(item.Weight, fontInfo),
                            g.MeasureString(item.XValue, fontInfo),
                            g.MeasureString(item.YValue, fontInfo)
                        };

                        // Each entry's width is the larger of its widest line plus 20 and the
                        // swatch row width. With iconMargin 10, icon 10 and a value 50 wide, the
                        // swatch row is 20+10+50+20=100. An argument 90 wide gives 110, so 110
                        // wins.
                        var itemWidth = Math.Max(itemSize.Max(s => s.Width) + StiScaleUI.XXI(20), 2 * iconMargin + iconSize.Width + itemSize[0].Width + StiScaleUI.XXI(20));
                        width = Math.Max(width, itemWidth);

                        // These steps repeat OnDraw's vertical advances for each non-empty field,
                        // so measured and drawn heights agree.
                        int yChartInfo = y - StiScaleUI.YYI(5);
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            yChartInfo += StiScaleUI.YYI(25);
                        }
                        if (!string.IsNullOrEmpty(item.Argument))
                        {
                            yChartInfo += StiScaleUI.XXI(20);
                        }
                        if (!string.IsNullOrEmpty(item.XValue))
                        {
                            yChartInfo += StiScaleUI.XXI(20);
                        }
                        if (!string.IsNullOrEmpty(item.YValue))
                        {
                            yChartInfo += StiScaleUI.XXI(20);
                        }
                        if (!string.IsNullOrEmpty(item.Weight))
                        {
                            yChartInfo += StiScaleUI.XXI(20);
                        }
                        y = yChartInfo + StiScaleUI.XXI(10);
                    }

                    // The starting y already counted the top border, and adding sizeIncludingSide
                    // here covers the bottom. Width gets the border thickness added only once.
                    return new Size((int)(width + (sizeIncludingSide)), y + (sizeIncludingSide));
                }
            }
		}

        /// <summary>
        /// Appends an entry. It appears only once the next popup measures and draws the list.
        /// </summary>
        public void AddItem(string color, string value, string argument = null, string xValue = null, string yValue = null, string weight = null)
        {
            this.tooltipItems.Add(new TooltipItem
            {
                Color = color,
                Value = value,
                Argument = argument,
                XValue = xValue,
                YValue = yValue,
                Weight = weight
            });
        }

        public void ClearItems()
        {
            this.tooltipItems.Clear();
        }
		#endregion
			
		/// <summary>
		/// OwnerDraw must be true for the Draw event to fire. Popup sizes the window before Draw
		/// paints it.
		/// </summary>
		public StiChartToolTip()
		{
			this.OwnerDraw = true;
			this.Popup += this.OnPopup;
			this.Draw += this.OnDraw;
		}
	}

	/// <summary>
	/// Tooltip that shows the control's tooltip text as a centred, underlined, link-coloured label
	/// on a white box with a grey frame.
	/// </summary>
	[ToolboxItem(false)]
	public class StiHyperlinkToolTip : ToolTip
	{
		#region Events
		private void OnPopup(object sender, PopupEventArgs e)
		{
            // Uses the text registered for the associated control through SetToolTip to size the
            // popup.
            var strValue = this.GetToolTip(e.AssociatedControl);
            e.ToolTipSize = this.MeasureSize(strValue, e.AssociatedControl);
		}

		private void OnDraw(object sender, DrawToolTipEventArgs e)
		{
			var g = e.Graphics;

            g.FillRectangle(Brushes.White, e.Bounds);
            using (var borderBrush = new SolidBrush(Color.FromArgb(200, 200, 200)))
            using (Pen p = new Pen(borderBrush))
            {
                // The frame is inset by one pixel so its right and bottom edges lie inside the
                // bounds.
                g.DrawRectangle(p, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            }

            // Uses an underlined copy of the associated control's font, built from its name and
            // point size, and disposes it after drawing.
            using (Font fonty = new Font(e.AssociatedControl.Font.Name, e.AssociatedControl.Font.SizeInPoints, FontStyle.Underline))
            {
                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, e.ToolTipText, fonty, e.Bounds, Color.FromArgb(6, 69, 173), flags);
            }
		}

        /// <summary>
        /// Measures with TextRenderer, the same renderer OnDraw uses, then adds 10 pixels of
        /// padding in each direction. Text measuring 80x15 gives a popup of 90x25.
        /// </summary>
        private Size MeasureSize(string str, Control control)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp)) 
            using (Font fonty = new Font(control.Font.Name, control.Font.SizeInPoints, FontStyle.Underline))
            {
                var size = TextRenderer.MeasureText(g, str, fonty);
                size.Width += 10;
                size.Height += 10;
                return size;
            }
        }
        #endregion
			
		public StiHyperlinkToolTip()
		{
			this.OwnerDraw = true;
			this.Draw += this.OnDraw;
			this.Popup += this.OnPopup;
		}
	}

    /// <summary>
    /// Map tooltip for a single region: an ellipse filled with ColorState, the StateName line and
    /// optional ValueText and TotalText lines. Set these properties before the popup opens, because
    /// MeasureSize reads them.
    /// </summary>
    [ToolboxItem(false)]
    public class StiMapToolTip : ToolTip
    {
        #region Methods.DllImport
        [DllImport("user32.dll")]

        public static extern int GetClassLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]

        public static extern int SetClassLong(IntPtr hWnd, int nIndex, int dwNewLong);
        #endregion

        #region Constants
        /// <summary>
        /// Same class style index and drop-shadow bit as in the chart tooltip.
        /// </summary>
        public const int GCL_STYLE = -026;
        public const int CS_DROPSHADOW = 0x20000;
        #endregion

        #region Events
        /// <summary>
        /// Sizes the popup, then clears the drop-shadow bit from the native window class in the
        /// same way as the chart tooltip.
        /// </summary>
        private void OnPopup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = this.MeasureSize();

            var handle = (IntPtr)typeof(ToolTip).GetProperty("Handle", System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic).GetValue(this);

            var classStyle = GetClassLong(handle, GCL_STYLE);
            if ((classStyle & CS_DROPSHADOW) == CS_DROPSHADOW)
            {
                classStyle = classStyle & ~CS_DROPSHADOW;

                SetClassLong(handle, GCL_STYLE, classStyle);
            }
        }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBrush Brush { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiBrush TextBrush { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCornerRadius CornerRadius { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiSimpleBorder Border { get; set; }

        /// <summary>
        /// GDI brush used as-is to fill the state marker. This class never disposes it.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Brush ColorState { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string StateName { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValueText { get; set; }

        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TotalText { get; set; }

        /// <summary>
        /// The background is painted on the full bounds before the one-pixel shrink, and the border
        /// is drawn on the shrunk content rectangle. Graphics state is saved and restored in a
        /// finally block, so the high-quality settings do not outlast this call even if drawing
        /// throws.
        /// </summary>
        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;

            var simpleBorder = this.Border;
            var cornerRadius = this.CornerRadius;
            var brush = this.Brush;

            var scale = 1;
            var rectBorder = e.Bounds;
            StiRoundedBackgroundGdiPainter.PaintBackground(g, rectBorder, simpleBorder, cornerRadius, brush, StiButtonShapeType.Rectangle, true, scale);

            rectBorder.Width--;
            rectBorder.Height--;

            Rectangle rectContent = GetBorderContentRect(RectangleD.CreateFromRectangle(rectBorder), scale).ToRectangle();
            if (simpleBorder != null)
            {
                StiRoundedBorderGdiPainter.PaintBorder(g, rectContent, simpleBorder, cornerRadius, StiButtonShapeType.Rectangle, scale, false, true);
            }

            var state = g.Save();

            try
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;

                var y = rectContent.Y + StiScaleUI.YYI(10);
                // Nudges the marker down 2 pixels when a second or third line follows.
                if ((!string.IsNullOrEmpty(this.ValueText) || !string.IsNullOrEmpty(this.TotalText)))
                {
                    y += 2;
				}

                g.FillEllipse(this.ColorState, new Rectangle(rectContent.X + StiScaleUI.XXI(10), y, StiScaleUI.XXI(16), StiScaleUI.YYI(16)));

                using (var font = new Font("Arial", 10))
                using (var brush1 = StiBrush.GetBrush(this.TextBrush, rectBorder))
                {
                    // Text sits in a column 32 units in, right of the 16-unit marker drawn at 10
                    // units. Lines are spaced 22 units apart.
                    var yState = rectContent.Y + StiScaleUI.YYI(11);

                    SizeF size = g.MeasureString(this.StateName, font);
                    // The layout rectangle is 4 units wider than the measured text, leaving slack
                    // for drawing.
                    g.DrawString(this.StateName, font, brush1, new RectangleF(rectContent.X + StiScaleUI.XXI(32), yState, size.Width + StiScaleUI.XXI(4), StiScaleUI.YYI(16)));
                    yState += StiScaleUI.YYI(22);

                    if (!string.IsNullOrEmpty(ValueText))
                    {
                        size = g.MeasureString(this.ValueText, font);
                        g.DrawString(ValueText, font, brush1, new RectangleF(rectContent.X + StiScaleUI.XXI(32), yState, size.Width + StiScaleUI.XXI(4), StiScaleUI.YYI(16)));
                        yState += StiScaleUI.YYI(22);
                    }

                    if (!string.IsNullOrEmpty(TotalText))
                    {
                        size = g.MeasureString(this.TotalText, font);
                        g.DrawString(TotalText, font, brush1, new RectangleF(rectContent.X + StiScaleUI.XXI(32), yState, size.Width + StiScaleUI.XXI(4), StiScaleUI.YYI(16)));
                    }
                }
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>
        /// Same content-rectangle rule as the chart tooltip, based on this tooltip's own Border.
        /// </summary>
        public RectangleD GetBorderContentRect(RectangleD rect, double scale)
        {
            var sizeIncludingSide = GetSizeIncludingSide();
            if (sizeIncludingSide >= 1) sizeIncludingSide--;
            rect.Inflate(Math.Ceiling(-sizeIncludingSide * scale), Math.Ceiling(-sizeIncludingSide * scale));
            return rect;
        }

        private float GetSizeIncludingSide()
        {
            return this.Border == null || this.Border.Style == StiPenStyle.None
                ? 0
                : this.Border.Style == StiPenStyle.Double
                ? 3
                : this.Border.Side == StiBorderSides.None ? 0
                : (float)this.Border.Size;
        }
        #endregion

        /// <summary>
        /// Width is the widest line plus 24 for the marker column plus 20 padding. Height is 20 for
        /// the state line, plus each optional line's height plus 6, plus 14. For StateName 60 wide
        /// and ValueText 70x16, that gives 114x56 in unscaled units. Border thickness is not
        /// included in either dimension.
        /// </summary>
        private Size MeasureSize()
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font("Arial", 10))
            {
                var size = g.MeasureString(this.StateName, font);

                float width = 0;
                float height = 0;

                width = size.Width;
                height = (float)StiScaleUI.YY(20);

                if (!string.IsNullOrEmpty(this.ValueText))
                {
                    size = g.MeasureString(ValueText, font);
                    width = Math.Max(width, size.Width);
                    height += size.Height + (float)StiScaleUI.YY(6);
                }

                if (!string.IsNullOrEmpty(this.TotalText))
                {
                    size = g.MeasureString(this.TotalText, font);
                    width = Math.Max(width, size.Width);
                    height += size.Height + (float)StiScaleUI.YY(6);
                }

                width += (float)StiScaleUI.XX(24);

                return new Size((int)width + StiScaleUI.XXI(20), (int)height + StiScaleUI.YYI(14));
            }
        }

        /// <summary>
        /// Enables owner drawing and wires Popup and Draw in the same way as the chart tooltip.
        /// </summary>
        public StiMapToolTip()
        {
            this.OwnerDraw = true;
            this.Popup += this.OnPopup;
            this.Draw += this.OnDraw;
        }
    }

    /// <summary>
    /// Carries a node collection to be filled and the tree view that owns it.
    /// </summary>
    public class StiTreeNodesFillEventArgs : EventArgs
    {
        public TreeNodeCollection Nodes { get; }

        public StiTreeView TreeView { get; }


        public StiTreeNodesFillEventArgs(TreeNodeCollection nodes, StiTreeView treeView)
        {
            this.Nodes = nodes;
            this.TreeView = treeView;
        }
    }

    /// <summary>
    /// Carries the graphics surface, node and bounds for custom tree-node drawing. Unlike the class
    /// above, it does not derive from EventArgs.
    /// </summary>
    public class StiDrawTreeNodeEventArgs
    {
        public Rectangle Bounds { get; }

        public Graphics Graphics { get; }

        public TreeNode Node { get; }


        public StiDrawTreeNodeEventArgs(Graphics graphics, TreeNode node, Rectangle bounds)
        {
            this.Graphics = graphics;
            this.Node = node;
            this.Bounds = bounds;
        }
    }
}
