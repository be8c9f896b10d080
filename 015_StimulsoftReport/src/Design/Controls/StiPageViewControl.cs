/*
 * Hosts one report page in the designer inside a scrollable area. The page is drawn by a
 * StiViewControl placed at (10, 10). SetPageViewLocation sizes that view to the page's zoomed size
 * and makes the scroll extent 20 larger. The constructor subscribes to the designer's
 * RefreshDesigner event, so each refresh re-sizes the view. It also forwards scroll-bar changes to
 * the ruler lines that sit beside this control in its parent. Clicking the surrounding area
 * selects the report itself.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.Toolbars;
#endregion

namespace Stimulsoft.Report.Design.Controls
{
	#region StiPageViewControl

	[ToolboxItem(false)]
	public class StiPageViewControl : StiScrollableControl
	{
		#region Fields

		/// <summary>
		/// Index into designer.Report.Pages. The setter does no check; Page returns null when the
		/// index is past the last page.
		/// </summary>
		private int pageIndex = 0;

		internal StiDesigner designer = null;
		public StiViewControl view = null;
		#endregion

		#region Properties
		public int PageIndex
		{
			get
			{
				return this.pageIndex;
			}
			set
			{
				this.pageIndex = value;
			}
		}

		public StiPage Page
		{
			get
			{
				if (designer == null || designer.Report == null || designer.Report.Pages.Count <= this.PageIndex)return null;
				return designer.Report.Pages[this.PageIndex]; 
			}
		}
		#endregion

		/// <summary>
		/// Drops the designer reference and releases the view. Members that use view or designer
		/// must not run after this.
		/// </summary>
		public void DisposeRes()
		{
			this.designer = null;
			this.view.DisposeRes();
			this.view = null;
		}
		#region Methods

		public void SetPageViewLocation()
		{
			if (Page != null)
			{
				// The page width is converted through the unit's ConvertToHInches and then scaled
				// by Zoom. For example, a converted width of 800 at Zoom 0.5 gives 400.
				int width = (int)(Page.Unit.ConvertToHInches(Page.DisplayRectangle.Width) * Page.Zoom);
				int height = (int)(Page.Unit.ConvertToHInches(Page.DisplayRectangle.Height) * Page.Zoom);

				// A selected form page grows by its offset rectangle, with a minimum size of 112
				// by 32.
				if (Page is IStiForm && Page.IsSelected)
				{
					width = Math.Max(width + (int)Page.OffsetRectangle.Width, 112);
					height = Math.Max(height + (int)Page.OffsetRectangle.Height, 32);
				}

				// The 20 extra pixels are the view's 10-pixel offset plus an equal margin on the
				// far side. Layout is suspended only when some size actually differs.
				if (this.view.Width != width ||
					this.view.Height != height ||
					this.ScrollWidth != width + 20 ||
					this.ScrollHeight != height + 20)
				{
					this.SuspendLayout();

					if (this.view.Width != width) this.view.Width = width;
					if (this.view.Height != height) this.view.Height = height;
					if (this.ScrollWidth != width + 20) this.ScrollWidth = width + 20;
					if (this.ScrollHeight != height + 20) this.ScrollHeight = height + 20;

					this.ResumeLayout(false);
				}
			}
		}

		public virtual void OnHorScroll(object sender, System.EventArgs args)
		{
			// Parent must be set. Every sibling control in the parent is scanned, and only ruler
			// lines receive the scroll notice, with null event args.
			foreach (Control control in this.Parent.Controls)
			{
				StiHorRollerLine roller = control as StiHorRollerLine;
				if (roller != null) roller.OnScroll(sender, null);
			}
		}

		public virtual void OnVerScroll(object sender, System.EventArgs args)
		{
			foreach (Control control in this.Parent.Controls)
			{
				StiVerRollerLine roller = control as StiVerRollerLine;
				if (roller != null) roller.OnScroll(sender, null);
			}
		}
		#endregion

		#region Events

		private void OnRefresh(object sender, System.EventArgs e)
		{
			this.SetPageViewLocation();
		}

		protected override void OnClick(EventArgs e)
		{
			// A click on the area around the page clears the selection and selects the report. The
			// selection is made before the property grid is refilled, so the grid shows the
			// report.
			this.view.Focus();
			this.designer.Report.ResetSelection();
			this.designer.Report.Select();
			this.designer.AddSelectedToPropertyGrid();
			this.designer.Refresh();
		}
		#endregion

		public StiPageViewControl(StiDesigner designer) : base()
		{
			// Selectable together with TabStop lets this control take focus. Painting is
			// double-buffered and done by the control itself.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer |
				ControlStyles.ResizeRedraw |
				ControlStyles.UserPaint |
				ControlStyles.Selectable, true);

			this.TabStop = true;

			this.designer = designer;
			designer.RefreshDesigner += new System.EventHandler(this.OnRefresh);

			this.BackColor = StiOptions.Designer.BackgroundColor;

			this.view = new StiViewControl();
			this.view.BackColor = SystemColors.AppWorkspace;
			this.view.Location = new System.Drawing.Point(10, 10);
			this.Controls.Add(this.view);

			this.VScrollBar.ValueChanged += new System.EventHandler(this.OnVerScroll);
			this.HScrollBar.ValueChanged += new System.EventHandler(this.OnHorScroll);						
		}
	}
	#endregion
}
