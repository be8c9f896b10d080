/*
 * Draws the rendered pages of its PreviewControl and turns keys into that control's scrolling and
 * page navigation. Nearly all state is read from PreviewControl: page params, scroll bars, view
 * mode and current page. OnPaint fills the background and paints each page that crosses the clip.
 * It keeps the stored current page if it is visible, otherwise takes the first page in view, then
 * writes the result back and updates the page counter. PreProcessMessage handles navigation keys
 * before normal key processing, and the key events keep track of the Ctrl state.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Report.Render
{
	[ToolboxItem(false)]
	public class StiViewControl : System.Windows.Forms.Panel
	{
		#region Properties

        /// <summary>
        /// Owner whose report, scroll bars and page layout drive painting and keys; it must be set
        /// before either runs.
        /// </summary>
        public StiPreviewControl PreviewControl;

		#endregion

		#region Methods
		/// <summary>
		/// Left empty so the default erase does nothing; OnPaint fills the clip area with the
		/// preview background itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (Brush brush = new SolidBrush(StiOptions.Preview.Window.BackgroundColor)) 
				e.Graphics.FillRectangle(brush, e.ClipRectangle);

			// Nothing beyond the background is drawn without a report, rendered pages or page
			// params.
			if (this.PreviewControl == null ||this.PreviewControl.Report == null || this.PreviewControl.Report.RenderedPages.Count == 0 ||
				this.PreviewControl.pageParams == null || this.PreviewControl.pageParams.Count == 0)
				return;

			if (this.PreviewControl.tbToolEditor.Pushed)this.PreviewControl.textEditor.Refresh();

            if (this.PreviewControl.Report == null)return;

            int pageNo = PreviewControl.CurrentPrintPage;

			Graphics gr = e.Graphics;
			gr.ResetClip();
			gr.SetClip(e.ClipRectangle);

			int shiftX = PreviewControl.hScrollBar.Value;
			int shiftY = PreviewControl.vScrollBar.Value;

			Rectangle currentPageRect = Rectangle.Empty;

            // Clamps the stored page index: with 3 page params, 7 becomes 2, and any value below 1
            // becomes 0.
            if (pageNo >= PreviewControl.pageParams.Count)pageNo = PreviewControl.pageParams.Count - 1;
            if (pageNo < 1)pageNo = 0;

            StiPageParamView pv = (StiPageParamView)this.PreviewControl.pageParams[pageNo];
            currentPageRect = this.PreviewControl.GetPageRect(pv);

			// A stored page outside the client area is dropped (-1), so the loop below picks the
			// first visible page instead.
			if (!this.ClientRectangle.IntersectsWith (currentPageRect))
			{
				pageNo = -1;
				currentPageRect = Rectangle.Empty;
			}

			int pageIndex = 0;
            foreach (StiPageParamView pageView in this.PreviewControl.pageParams)
            {

                Rectangle rect = this.PreviewControl.GetPageRect(pageView);
                if (e.ClipRectangle.IntersectsWith(rect))
                {
                    // In single-page mode only the page whose index equals CurrentPrintPage is
                    // painted; other modes paint every page that crosses the clip.
                    if ((this.PreviewControl.PageViewMode != StiPageViewMode.SinglePage) ||
                        (this.PreviewControl.CurrentPrintPage == pageIndex && this.PreviewControl.PageViewMode == StiPageViewMode.SinglePage))
                    {
                        gr.ResetTransform();
                        // Moves the origin to the page corner and shifts the clip into page
                        // coordinates: a clip at (100,50) over a page at (40,20) becomes (60,30).
                        gr.TranslateTransform(rect.X, rect.Y);

                        Rectangle rect2 = e.ClipRectangle;
                        rect2.X -= rect.X;
                        rect2.Y -= rect.Y;
                        Stimulsoft.Report.Events.StiPaintEventArgs ee =
                            new Stimulsoft.Report.Events.StiPaintEventArgs(gr, Stimulsoft.Base.Drawing.RectangleD.CreateFromRectangle(rect2));
                        //recreating page
                        if (pageView.Page.Report.RenderedPages.CacheMode)
                            pageView.Page.Report.RenderedPages.GetPage(pageView.Page);

                        pageView.Page.Paint(ee);
                        gr.ResetTransform();
                        // The outline is drawn after the transform is reset, so it uses control
                        // coordinates.
                        gr.DrawRectangle(Pens.Black, rect);
                    }
                }

                // The first page lying in the client area becomes current and its rectangle is
                // invalidated so that its border is redrawn.
                if (pageNo == -1 && this.ClientRectangle.IntersectsWith(rect))
                {
                    pageNo = pageIndex;
                    currentPageRect = rect;
                    this.PreviewControl.InvalidatePageRect(currentPageRect);
                }

                pageIndex++;
            }

			gr.ResetTransform();
			PreviewControl.DrawPageBorder(gr, currentPageRect, true);
			            
			// Writes the chosen index back; it stays -1 and the rectangle stays empty when no page
			// lies in the client area.
			PreviewControl.CurrentPrintPage = pageNo;
            PreviewControl.tbPageNofM.Text = string.Format(Base.Localization.StiLocalization.Get("FormPreview", "PageNofM"), 
                PreviewControl.CurrentPage, PreviewControl.TotalPageCount);
		}

		/// <summary>
		/// Being selectable and a tab stop lets the panel take focus and receive keys;
		/// AllPaintingInWmPaint with DoubleBuffer draws everything in OnPaint off-screen.
		/// </summary>
		public StiViewControl()
		{
			this.BorderStyle = BorderStyle.Fixed3D;
			SetStyle(ControlStyles.Selectable,true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.TabStop = true;
		}		

        /// <summary>
        /// Ctrl state from the last key down or up, read by the Ctrl+F check in PreProcessMessage.
        /// </summary>
        bool control = false;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            this.control = e.Control;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            this.control = e.Control;
        }

        public override bool PreProcessMessage(ref Message m)
        {
            // 0x0100 is the Windows key-down message, and WParam carries the virtual-key code.
            // Returning false leaves the message unhandled, so normal key processing still runs
            // afterwards.
            if (m.Msg == 0x0100)//KeyDown
            {
                //UP
                if ((int)m.WParam == 38)
                {
                    // The change in scroll value, old minus new, is passed to ScrollWindow on the
                    // view's handle: going from 100 to 80 gives 20.
                    int prevLocation = this.PreviewControl.VScrollBar.Value;
                    if (prevLocation > 0)
                    {
                        this.PreviewControl.VScrollBar.DoUp();                        
                        Stimulsoft.Base.Drawing.StiControlPaint.ScrollWindow(this.PreviewControl.View.Handle, 0, prevLocation - this.PreviewControl.VScrollBar.Value);
                    }
                    return false;
                }

                //DOWN
                if ((int)m.WParam == 40)
                {
                    // IsEnd stops the scroll at the bottom; the offset is computed the same way as
                    // for Up.
                    if (!this.PreviewControl.VScrollBar.IsEnd)
                    {
                        int prevLocation = this.PreviewControl.VScrollBar.Value;
                        this.PreviewControl.VScrollBar.DoDown();
                        Stimulsoft.Base.Drawing.StiControlPaint.ScrollWindow(this.PreviewControl.View.Handle, 0, prevLocation - this.PreviewControl.VScrollBar.Value);
                    }
                    return false;
                }


                //LEFT
                if ((int)m.WParam == 37)
                {
                    int prevLocation = this.PreviewControl.HScrollBar.Value;
                    // At 0 the view is already fully left, so nothing scrolls.
                    if (prevLocation > 0)
                    {
                        this.PreviewControl.HScrollBar.DoLeft();
                        Stimulsoft.Base.Drawing.StiControlPaint.ScrollWindow(this.PreviewControl.View.Handle, prevLocation - this.PreviewControl.HScrollBar.Value, 0);
                    }
                    return false;
                }

                //RIGHT
                if ((int)m.WParam == 39)
                {
                    if (!this.PreviewControl.HScrollBar.IsEnd)
                    {
                        int prevLocation = this.PreviewControl.HScrollBar.Value;
                        this.PreviewControl.HScrollBar.DoRight();
                        Stimulsoft.Base.Drawing.StiControlPaint.ScrollWindow(this.PreviewControl.View.Handle, prevLocation - this.PreviewControl.HScrollBar.Value, 0);
                    }
                    return false;
                }

                //HOME
                if ((int)m.WParam == 36)
                {
                    this.PreviewControl.FirstPage();
                    return false;
                }

                //END
                if ((int)m.WParam == 35)
                {
                    this.PreviewControl.LastPage();
                    return false;
                }

                //PAGE UP
                if ((int)m.WParam == 33)
                {
                    this.PreviewControl.PrevPage();
                    return false;
                }

                //PAGE DOWN
                if ((int)m.WParam == 34)
                {
                    this.PreviewControl.NextPage();
                    return false;
                }

                //ESCAPE
                if ((int)m.WParam == 27)
                {
                    // When IgnoreEscapeKey is set, Escape falls through to the base handling
                    // instead of closing the preview.
                    if (!this.PreviewControl.IgnoreEscapeKey)
                    {
                        PreviewControl.InvokeClose();
                        return false;
                    }
                }

                //CTRL+F
                if ((int)m.WParam == 70 && this.control)
                {
                    PreviewControl.ToolFind();
                    return false;
                }
            }

            return base.PreProcessMessage(ref m);
        }

		#endregion
	}
}
