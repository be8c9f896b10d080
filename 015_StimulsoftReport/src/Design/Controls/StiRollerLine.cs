/*
 * Draws a vertical ruler beside the designer's page view, with a translucent marker showing where
 * the current selection or the mouse sits. The abstract base holds the page, page view and
 * designer and paints in two layers. The subclass's DrawLine draws the scale, GetRollerRect gives
 * the marker rectangle, and DrawRoller lays the marker over the scale. LastRollerLocation keeps
 * the old marker, so OnMouseMove can repaint only the scale under it into an off-screen bitmap
 * before drawing the new marker and copying the bitmap out. The vertical subclass places ticks
 * from the page's top margin, zoom and the page view's scroll offset.
 */
#region Using

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    abstract internal class StiRollerLine : Panel
    {
        #region Property
        /// <summary>
        /// The marker rectangle from the last draw; it stays empty until the first draw.
        /// </summary>
        private Rectangle lastRollerLocation = Rectangle.Empty;
        public Rectangle LastRollerLocation
        {
            get { return lastRollerLocation; }
            set { lastRollerLocation = value; }
        }

        private StiPage page;
        public StiPage Page
        {
            get { return page; }
            set { page = value; }
        }

        private StiPageViewControl pageView;
        public StiPageViewControl PageView
        {
            get { return pageView; }
            set { pageView = value; }
        }

        public double RollerStep
        {
            get
            {
                // The numeric step between labeled ticks, taken from the page unit; DrawLine
                // labels the j-th major tick as j * RollerStep.
                return page.Unit.RollerStep;
            }
        }

        public double Factor
        {
            get
            {
                // The pixel distance between labeled ticks: page zoom times the unit's factor.
                // DrawLine splits it into ten tick steps.
                return Page.Zoom * page.Unit.Factor;
            }
        }
        #endregion

        #region Methods
        public abstract void DrawLine(Graphics g, Rectangle clipRect);

        public abstract Rectangle GetRollerRect();

        /// <summary>
        /// When g is null, drawing uses a Graphics created from this control and disposes it
        /// afterward; a Graphics passed in by the caller is left open. The scale is painted first
        /// and the marker over it, and the marker's rectangle is stored for the next mouse move.
        /// </summary>
        public void Draw(Graphics g, Rectangle clipRect)
        {
            Graphics graphics = g;
            if (graphics == null)
                graphics = this.CreateGraphics();

            DrawLine(graphics, clipRect);
            Rectangle rect = GetRollerRect();		
            DrawRoller(graphics, rect);			
            LastRollerLocation = rect;

            if (g == null) graphics.Dispose();
        }

        public StiRollerLine(StiDesigner designer, StiPage page, StiPageViewControl pageView)
        {
            this.designer = designer;
            this.page = page;
            this.pageView = pageView;
            // The control paints itself entirely in OnPaint, and the empty OnPaintBackground skips
            // the erase. Double buffering is off, so OnMouseMove buffers by hand through a bitmap.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, false);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        public void DrawRoller(Graphics g, Rectangle drawRect)
        {		
            // White at alpha 127 lets the scale under the marker show through at about half
            // strength; the gray outline marks its edges.
            using (Brush br = new SolidBrush(Color.FromArgb(127, Color.White)))
            {
                g.FillRectangle(br, drawRect);
                g.DrawRectangle(Pens.Gray, drawRect);
            }			
        }

        protected StiDesigner designer;

        /// <summary>
        /// Drops the page, page view and designer references; after this, OnPaint and OnMouseMove
        /// return at once because designer is null.
        /// </summary>
        public virtual void DisposeRes()
        {
            page = null;
            pageView = null;
            designer = null;
        }
        #endregion

        #region Events
        public void OnMouseMove(object sender, MouseEventArgs e)
        {			
            if (!Visible) return;

            // GetRollerRect needs the select tool, so nothing is drawn without it.
            if (designer == null || designer.SelectTool == null) return;			

            using (Graphics g = this.CreateGraphics())
            using (Bitmap bmp = new Bitmap(Width, Height))
            using (Graphics gg = Graphics.FromImage(bmp))
            {
                // Grows the old marker by one pixel on each side so its outline is covered too
                // when only that region of the scale is repainted. The rest of the new 32-bit
                // bitmap stays transparent, so copying the whole bitmap changes only the repainted
                // parts.
                lastRollerLocation.Inflate(1, 1);
                DrawLine(gg, lastRollerLocation); 

                Rectangle rect = GetRollerRect();																														
                DrawRoller(gg, rect);										
                LastRollerLocation = rect;					

                g.DrawImage(bmp, 0, 0, Width, Height);
            }						
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (designer == null || designer.SelectTool == null) return;

            Draw(e.Graphics, e.ClipRectangle);		
        }
        #endregion
    }

    [ToolboxItem(false)]
    internal class StiVerRollerLine : StiRollerLine
    {
        #region Methods
        public virtual void OnScroll(object sender, ScrollEventArgs se)
        {
            // Redraws with a fresh Graphics; the empty clip makes DrawLine cover the whole client
            // area.
            Draw(null, Rectangle.Empty);
        }

        /// <summary>
        /// Returns the pixel y of the ruler's zero: the page view's offset from this control, plus
        /// 10, plus the top margin in hundredths of an inch scaled by zoom, plus the page view's
        /// ScrollTop. For example, a page view 20 px below the ruler, a margin of 50 hundredths,
        /// zoom 1 and ScrollTop 0 give 20 + 10 + 50 = 80.
        /// </summary>
        private int GetVerStartPos()
        {
            double zoom = Page.Zoom;
            int startY = (PageView.Top - this.Top) + 10;
            startY += (int)(Page.Unit.ConvertToHInches(Page.Margins.Top) * zoom);
            startY += PageView.ScrollTop;	
            return startY;
        }

        public override void DrawLine(Graphics g, Rectangle clipRect)
        {		
            if (Page == null) return;

			// An empty clip means the whole client area, and a clip that misses the control means
			// there is nothing to draw.
			if (clipRect.IsEmpty)
				clipRect = this.ClientRectangle;
			else if (!clipRect.IntersectsWith(this.ClientRectangle))
				return;

            g.SetClip(clipRect);

            using (Font drawFont = new Font("Arial", 7))
            using (StringFormat format = new StringFormat())
            {
                Rectangle ClientRectangle = this.ClientRectangle;                
                double zoom = Page.Zoom;

                int startY = GetVerStartPos();
						
                g.FillRectangle(SystemBrushes.Control, clipRect);
						
                // Two edge lines run up the right side from the bottom to one control width below
                // the top, and a short horizontal stroke joins their upper ends.
                g.DrawLine(SystemPens.ControlDarkDark,
                    ClientRectangle.Right - 1, 
                    ClientRectangle.Bottom, 
                    ClientRectangle.Right - 1, 
                    ClientRectangle.Top + ClientRectangle.Width - 1);

                g.DrawLine(SystemPens.ControlDark,
                    ClientRectangle.Right - 2, 
                    ClientRectangle.Bottom  , 
                    ClientRectangle.Right - 2, 
                    ClientRectangle.Top + ClientRectangle.Width - 2);

                g.DrawLine(SystemPens.ControlDark,
                    ClientRectangle.Right - 2, 
                    ClientRectangle.Top + ClientRectangle.Width - 2, 
                    ClientRectangle.Right - 1, 
                    ClientRectangle.Top + ClientRectangle.Width - 2);

                // Each tick step is a tenth of Factor; for example, a Factor of 100 pixels puts a
                // tick every 10 pixels.
                double Steps = Factor / 10;

                double current = startY;
                int i = 0;
                int j = 0;

                // Ticks run from the zero position to the control's bottom. i counts ticks within
                // a group of ten, and j counts labels.
                while (current < Bottom)
                {
                    if (i == 10) i = 0;

                    // At zoom 0.5 or more, the fifth tick of each group gets a line that stops 11
                    // pixels short of the right side.
                    if (zoom >= 0.5 && i == 5)
                        g.DrawLine(Pens.DimGray,
                            Left + 1, (float)current, 
                            Right - 11, (float)current);                    

                    // Every tenth tick, starting at zero, gets the label j * RollerStep, drawn
                    // rotated 90 degrees in a 100-pixel-tall box centered on the tick. j advances
                    // even when the box lies outside the clip, so later labels keep their correct
                    // values.
                    if ((i == 0) && (Page.Zoom >= 0.5))
                    {
                        Rectangle rect = new Rectangle(Left - 3, (int)(current - 50), Width - 4, 100);

                        if (rect.IntersectsWith(clipRect))
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Far;
                            Stimulsoft.Base.Drawing.StiTextDrawing.DrawString(g, (j * RollerStep).ToString(), drawFont, Brushes.DimGray, RectangleD.CreateFromRectangle(rect), format, 90);
                        }
												
                        j++;
                    }
					
                    current += Steps;
                    i++;
                }
                //draw units
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Far;
                string pageUnitName = Page.Unit.ToString();
                // When the current page is a dialog form, the label shows the localized pixel unit
                // name instead of the page unit.
                if (designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                    pageUnitName = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiReportUnitTypePixels");
                // The text is rotated, so its measured width, plus one, becomes the height of the
                // box at the ruler's bottom.
                int length = (int)g.MeasureString(pageUnitName, drawFont).Width + 1;
                Rectangle r = new Rectangle(Left - 3, Height - length, Width - 3, length);
                if (clipRect.IntersectsWith(r))
                {
                    g.FillRectangle(SystemBrushes.Control, r);
                    Stimulsoft.Base.Drawing.StiTextDrawing.DrawString(g, pageUnitName, drawFont, Brushes.DimGray, RectangleD.CreateFromRectangle(r), format, 90);
                }
            }

			g.ResetClip();
        }

        public override Rectangle GetRollerRect()
        {	
            // When the select tool has an action rectangle, the marker spans its vertical extent
            // in screen coordinates, shifted by 26 and by the page view's vertical scroll.
            // Otherwise the marker is a 3-pixel band centered on the mouse's y.
            RectangleD rect = designer.SelectTool.GetActionRectangle();
            Rectangle drawRect = Rectangle.Empty;

            if (!rect.IsEmpty)
            {
                drawRect = StiConvert.RectangleToScreen(designer, rect);
                drawRect.Y += 26;

                return new Rectangle(Left - 3, drawRect.Top - this.PageView.VScrollBar.Value, Width + 3, drawRect.Height);
            }
            else
            {
                int mouseY = this.PointToClient(Cursor.Position).Y;
                return new Rectangle(Left - 3, mouseY - 1, Width + 3, 3);
            }
        }

        public override void DisposeRes()
        {
            base.Dispose ();
            this.designer = null;
        }
        #endregion

        #region Constructor
        public StiVerRollerLine(StiDesigner designer, StiPage page, StiPageViewControl pageView):
            base(designer, page, pageView)
        {
            // The ruler is a fixed 16 pixels wide; the edge lines and label boxes in DrawLine are
            // laid out against this width.
            this.Width = 16;
        }
        #endregion
    }
}
