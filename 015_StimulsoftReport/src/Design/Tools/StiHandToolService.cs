/*
 * Implements a hand tool that pans the designer page by dragging. Pressing the left button sets
 * Action to HandMove and records the cursor position. Each mouse move then scrolls the current
 * page view's bars by the cursor's movement since the previous event, and releasing the left
 * button sets Action back to Hand. GetCursor picks its cursor from Action, and the static
 * constructor loads the cursors once, outside the web.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Tools
{
	/// <summary>
	/// Represents the service which provides hand tool.
	/// </summary>
	[StiServiceBitmap(typeof(StiHandToolService), "Stimulsoft.Report.Design.Bmp.Tools.Hand.bmp")]
	public class StiHandToolService : StiToolService
	{
		#region Fields

		/// <summary>
		/// Cursor position in screen coordinates from the previous mouse event; each move measures
		/// against it.
		/// </summary>
		private Point lastPos;
		/// <summary>
		/// Hand when idle and HandMove while dragging; this value drives both panning and the
		/// cursor shown.
		/// </summary>
		private StiHandAction action;

		#endregion

		#region Properties

		/// <summary>
		/// Gets a service name.
		/// </summary>
		[Browsable(false)]
		public override string ServiceName
		{
			get
			{
				return StiLocalization.Get("Toolbox", "Hand");
			}
		}

		/// <summary>
		/// Gets a position in the toolbox.
		/// </summary>
		public override int Position
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Gets the shortcut.
		/// </summary>
		public override Keys Shortcut
		{
			get
			{
				return Keys.F8;
			}
		}

		/// <summary>
		/// Gets or sets an action of a current service.
		/// </summary>
		public StiHandAction Action
		{
			get
			{
				return action;
			}
			set
			{
				action= value;
			}
		}

		#endregion

		#region Methods

		public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (sender, e);

			if (e.Button == MouseButtons.Left)
			{
				this.Action = StiHandAction.HandMove;
				// Screen coordinates are used so the measured movement is not affected by the view
				// scrolling under the mouse.
				this.lastPos = Cursor.Position;
			}
		}

		public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (sender, e);

			if (e.Button == MouseButtons.Left)
			{
                this.Action = StiHandAction.Hand;
			}
		}

		public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (sender, e);

			if (this.Action == StiHandAction.HandMove)
			{
				StiPageViewControl pw =  this.Designer.PageView.GetCurrentPageView();

				if (pw.HScrollBar.Visible)
				{
					int horPos = pw.HScrollBar.Value;
					// Dragging right lowers the scroll value, so the content follows the hand; for
					// example, last X 500 and current X 520 turn a value of 100 into 80.
					horPos += this.lastPos.X - Cursor.Position.X;
					if (horPos < pw.HScrollBar.Minimum) horPos = pw.HScrollBar.Minimum; 
					// Maximum - LargeChange is the highest value a WinForms scroll bar reaches by
					// user scrolling; for example, Maximum 1000 and LargeChange 200 clamp to 800.
					if (horPos > pw.HScrollBar.Maximum - pw.HScrollBar.LargeChange) horPos = pw.HScrollBar.Maximum - pw.HScrollBar.LargeChange; 

					pw.HScrollBar.Value = horPos;
				}

				if (pw.VScrollBar.Visible)
				{
					int vertPos = pw.VScrollBar.Value;
					vertPos += this.lastPos.Y - Cursor.Position.Y;
					if (vertPos < pw.VScrollBar.Minimum) vertPos = pw.VScrollBar.Minimum; 
					if (vertPos > pw.VScrollBar.Maximum - pw.VScrollBar.LargeChange) vertPos = pw.VScrollBar.Maximum - pw.VScrollBar.LargeChange; 
					pw.VScrollBar.Value = vertPos;
				}

				// Updated after scrolling so the next move measures only new movement.
				this.lastPos.X = Cursor.Position.X;
				this.lastPos.Y = Cursor.Position.Y;
				// Both handlers are called directly, with null arguments, after the bars are set,
				// so they run even when a bar is hidden.
				this.Designer.PageView.GetCurrentPageView().OnHorScroll(this, null);
				this.Designer.PageView.GetCurrentPageView().OnVerScroll(this, null);
			}

		}

		public override Cursor GetCursor()
		{
			// Any value other than Hand shows the move cursor.
			if (this.Action == StiHandAction.Hand)
				return cursorHand;
			else
				return cursorHandMove;
		}
		#endregion

		#region Cursors

		static Cursor cursorHand;
		static Cursor cursorHandMove;

		static StiHandToolService()
		{
			// On the web the cursors stay null, so GetCursor returns null.
			if (!StiConfig.IsWeb)
			{
                cursorHand = StiCursorUtils.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.Hand.cur");
				cursorHandMove = StiCursorUtils.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.HandMove.cur");
			}
		}

		#endregion
	}
}
