/*
 * A scrollable designer workspace that hosts one StiViewControl for the page at PageIndex in the
 * designer's report. On each designer refresh, SetPageViewLocation asks StiPageViewHelper for the
 * page's pixel size from its units, zoom and UI scale, resizes the view, and widens the scroll
 * area by a gap on each side. Scrolling forwards to sibling ruler lines and closes inplace
 * editing, and horizontal wheel messages become small horizontal scroll steps. A click selects the
 * report itself for the property grid, and a double click opens report setup. DisposeRes undoes
 * the refresh subscription made in the constructor.
 */
using System;

using Color = System.Drawing.Color;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Graphics = System.Drawing.Graphics;
using MouseButtons = System.Windows.Forms.MouseButtons;
using Control = System.Windows.Forms.Control;
using Message = System.Windows.Forms.Message;
using PaintEventArgs = System.Windows.Forms.PaintEventArgs;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using ControlStyles = System.Windows.Forms.ControlStyles;
using ToolboxItem = System.ComponentModel.ToolboxItemAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DesignerSerializationVisibilityAttribute = System.ComponentModel.DesignerSerializationVisibilityAttribute;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Dashboard.Actions;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiPageViewControl : StiScrollableControl, IStiVisualThemeControl
	{
		#region Methods
		public override void RefreshThemeColors()
		{
			base.RefreshThemeColors();

			// A Color set in the designer background option overrides the theme's workspace
			// colour.
			if (StiOptions.Designer.BackgroundColor is Color backgroundColor)
				this.BackColor = backgroundColor;
			else
                this.BackColor = StiUX.DesignerWorkspaceBackground;

            // The scroll bars are invalidated so they repaint with the refreshed theme colours.
            this.HScrollBar.InvalidateCore();
            this.VScrollBar.InvalidateCore();
		}

		#region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageIndex { get; set; }

        public StiPage Page
        {
            get
            {
                // Returns null when there is no designer or report, or when PageIndex is at or
                // past the page count.
                if (Designer?.Report == null || Designer.Report.Pages.Count <= this.PageIndex) return null;

                return Designer.Report.Pages[this.PageIndex];
            }
        }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDesignerControl Designer { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiViewControl View { get; set; }
		#endregion

		#region Methods
        public void DisposeRes()
		{
            // The handler is removed before the reference is dropped, so later designer refreshes
            // no longer call SetPageViewLocation on this control.
            if (this.Designer != null)
                this.Designer.RefreshDesigner -= this.OnRefresh;

            this.Designer = null;
			this.View.DisposeRes();
            this.View = null;
		}

		public void SetPageViewLocation()
		{
            var pos = StiPageViewHelper.GetPageViewLocation(this.Page);
            if (pos.X > StiScaleUI.I10)
            {
                pos.X++;
            }

            // With no page the helper returns an empty rectangle; returning here leaves the view
            // size and scroll area as they were.
            if (this.Page == null) return;

			// Layout work is skipped entirely when the view size and scroll extent already match.
			if (View.Width != pos.Width || View.Height != pos.Height ||
                this.ScrollWidth != pos.Width + StiScaleUI.I20 || this.ScrollHeight != pos.Height + StiScaleUI.I20)
			{
                // Size changes are batched between Suspend and Resume; ResumeLayout(false) ends
                // the batch without forcing an immediate layout pass.
                this.SuspendLayout();
				if (View.Width != pos.Width)
				{					
					View.Width = pos.Width;
				}

				if (View.Height != pos.Height)
				{					
					View.Height = pos.Height;
				}

				// The scroll extent is the page plus the gap on both sides. For example, a width
				// of 800 with a distance of 10 gives 820.
				int hor = pos.Width + StiPageViewHelper.PageViewHorDistance * 2;
				int ver = pos.Height + StiPageViewHelper.PageViewVerDistance * 2;
				if (ScrollWidth != hor)
				{					
					ScrollWidth = hor;
				}

				if (ScrollHeight != ver)
				{
					ScrollHeight = ver;
				}

                this.ResumeLayout(false);
			}
		}

		protected override void WndProc(ref Message m)
		{
            if (m.Msg == 0x20e) //WM_MOUSEHWHEEL 
            {
				try
				{
					// The high word of WParam holds the signed wheel delta, and casting to short
					// keeps its sign. Only the sign is used below, because the step size does not
					// depend on it.
					var val = (short)(m.WParam.ToInt64() >> 16) / (double)StiScaleUI.Factor;
                    var vcBar = HScrollBar;

                    // Each wheel notch moves a tenth of SmallChange; a SmallChange of 100 gives
                    // steps of 10.
                    var smallChange = vcBar.SmallChange / 10;

                    if (val > 0)
					{
                        // Near the right end the value is set to Maximum minus LargeChange instead
                        // of stepping further.
                        if (vcBar.Value + vcBar.SmallChange > vcBar.Maximum - smallChange)
                        {
                            vcBar.Value = (vcBar.Maximum - vcBar.LargeChange);
                        }
                        else
                        {
                            vcBar.Value += smallChange;
                        }
					}
                    else
                    {
                        // Scrolling left stops at zero rather than going negative.
                        if (smallChange > vcBar.Value)
                        {
                            vcBar.Value = 0;
                        }
                        else
                        {
                            vcBar.Value -= smallChange;
                        }
                    }
				}
				catch
				{
				}
			}
			// The message still reaches the base handler after the custom scrolling step.
			base.WndProc(ref m);
		}

		private void OnRefresh(object sender, EventArgs e)
		{	
			this.SetPageViewLocation();
		}

		protected override void OnClick(EventArgs e)
		{
            // A click on the bare workspace hides the action buttons and moves focus to the page
            // view.
            StiElementActionHelper.Hide();

			this.View.Focus();

			// Clearing the selection first leaves the report as the only selected object, which is
			// then pushed to the properties panel and grid.
			Designer.Report.ResetSelection();
            Designer.Report.Select();
			
			StiDockingPanelSelector.PropertiesPanelSelect(Designer);
            Designer.AddSelectedToPropertyGrid();

            this.Designer.Refresh();
		}		

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);

			StiActions.MainMenu.InvokeReportSetup(Designer);
		}		

		public virtual void OnHorScroll(object sender, EventArgs args)
		{
			// Only rulers that share this control's parent follow the scroll; each gets the scroll
			// bar as sender and null arguments.
			foreach (Control control in Parent.Controls)
			{
				if (control is StiHorRollerLine horiz)
				{
					horiz.OnScroll(sender, null);
				}
			}

            // Every horizontal scroll closes any open inplace editor and hides element actions.
            StiInplaceDesigner.Close(true);
            StiElementActionHelper.Hide();
        }

		public virtual void OnVerScroll(object sender, EventArgs args)
		{
			foreach (Control control in Parent.Controls)
			{
				if (control is StiVerRollerLine vert)
				{
					vert.OnScroll(sender, null);
				}
			}

            // Vertical scrolling closes inplace editing and hides element actions, just as
            // horizontal scrolling does.
            StiInplaceDesigner.Close(true);
            StiElementActionHelper.Hide();
        }
        #endregion

        public StiPageViewControl(StiDesignerControl designer)
		{
			this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // TabStop together with the Selectable style lets the workspace take keyboard focus.
            this.TabStop = true;

            this.Designer = designer;
            // This subscription is removed in DisposeRes.
            designer.RefreshDesigner += this.OnRefresh;

			this.RefreshThemeColors();
            
			// The view is inset by the same distances that GetPageViewLocation returns as its X
			// and Y.
			this.View = new StiViewControl
            {
                Location = new Point(StiPageViewHelper.PageViewHorDistance, StiPageViewHelper.PageViewVerDistance)
            };

			this.Controls.Add(View);

			// The scroll handlers are attached only after the view has been created and added.
			this.VScrollBar.ValueChanged += this.OnVerScroll;
			this.HScrollBar.ValueChanged += this.OnHorScroll;			
		}
	}

	internal class StiPageViewHelper
	{
		#region Methods		
        /// <summary>
        /// Computed once when the type is first used, from the scale at that moment. An X scale of
        /// 1.25 gives Ceiling(12.5) = 13.
        /// </summary>
        public static int PageViewHorDistance = (int)Math.Ceiling(10 * StiScaleUI.X);

        public static int PageViewVerDistance = (int)Math.Ceiling(10 * StiScaleUI.Y);

		internal static Rectangle GetPageViewLocation(StiPage page)
		{
			if (page == null) return Rectangle.Empty;

            var scale = StiScaleUI.Factor;
            // The display size is converted with ConvertToHInches, then multiplied by zoom and the
            // UI factor. A converted width of 850 at zoom 1 and factor 1.5 gives 1275.
            var width = (int)(page.Unit.ConvertToHInches(page.DisplayRectangle.Width) * page.Zoom * scale);
            var height = (int)(page.Unit.ConvertToHInches(page.DisplayRectangle.Height) * page.Zoom * scale);

			// A selected form page grows by its offset rectangle and is kept at least I(112) wide
			// and I(32) high.
			if (page.IsForm && page.IsSelected)
			{
                width = Math.Max(width + (int)(page.OffsetRectangle.Width * scale), StiScaleUI.I(112));
                height = Math.Max(height + (int)(page.OffsetRectangle.Height * scale), StiScaleUI.I(32));
			}

			// X and Y are always the fixed distances; only width and height change with the page.
			return new Rectangle(PageViewHorDistance, PageViewVerDistance, width, height);		
		}

		internal static StiMargins GetPageViewMargins(StiPage page)
		{
            // No page gives default margins, and a form page gets zero margins on every side.
            if (page == null) return new StiMargins();
            if (page.IsForm) return new StiMargins(0, 0, 0, 0);
		
            var scale = StiScaleUI.Factor;
            // Each margin is scaled the same way as the page size, then passed in left, right,
            // top, bottom order.
            var left = (int)(page.Unit.ConvertToHInches(page.Margins.Left) * page.Zoom * scale);
			var right = (int)(page.Unit.ConvertToHInches(page.Margins.Right) * page.Zoom * scale);
			var top = (int)(page.Unit.ConvertToHInches(page.Margins.Top) * page.Zoom * scale);
			var bottom = (int)(page.Unit.ConvertToHInches(page.Margins.Bottom) * page.Zoom * scale);		
			
			return new StiMargins(left, right, top, bottom);		
		}
		#endregion
    }
}
