/*
 * Toolbar push button that opens a StiMultiPagesForm popup just below itself on mouse-down.
 * Closing the popup disposes it, releases the pushed state and raises Close. Setting
 * LockPopupInvoke suppresses one opening: the next mouse-down clears the flag and leaves the
 * button pushed instead. ChangeMultiPage is raised through InvokeChangeMultiPage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Render
{
	[ToolboxItem(false)]
	internal class StiMultiPagesButton : StiToolButton,IStiPopupParentControl
	{
		#region Fields
		private Boolean lockPopupInvoke = false;
		internal StiMultiPagesForm MultiPagesForm = null;
		internal int PageWidth = 0;
		internal int PageHeight = 0;

		#endregion

		#region Properties
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool LockPopupInvoke
		{
			get 
			{
				return lockPopupInvoke;
			}
			set
			{
				lockPopupInvoke = value;
			}
		}
		#endregion

		#region Methods
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// Only one popup exists at a time; a press while MultiPagesForm is set takes the else
			// branch.
			if(!LockPopupInvoke && this.MultiPagesForm == null)
			{
				MultiPagesForm = new StiMultiPagesForm(this);
				Rectangle rect = this.RectangleToScreen(this.ClientRectangle);

				// The popup's left edge is aligned with the button and placed one pixel below its
				// bottom edge, in screen coordinates.
				MultiPagesForm.SetLocation(rect.Left, rect.Top + this.Height + 1, 161, 108);
				MultiPagesForm.ClosePopup += new EventHandler(this.OnClosePopup);
				MultiPagesForm.ShowPopupForm();                  
			}
			else
			{
				this.LockPopupInvoke = false;
				this.Pushed = true;
			}
		}

		private void OnClosePopup(object sender, EventArgs e)
		{
			// After the form is released, a second close notification does nothing.
			if(this.MultiPagesForm != null)
			{
				this.MultiPagesForm.Dispose();
				this.MultiPagesForm = null;
				this.Pushed = false;
				InvokeClose(e);
			}
		}

		#endregion

		#region Events
		public event EventHandler ChangeMultiPage;
		internal void InvokeChangeMultiPage()
		{
			if(ChangeMultiPage != null)
				ChangeMultiPage(this, EventArgs.Empty);

		}

		[Category("Behavior")]
		public event EventHandler Close;
		public virtual void InvokeClose(EventArgs e)
		{
			if(Close != null)
			{
				Close(this, e);
			}
		}

		#endregion

		public StiMultiPagesButton()
		{
			this.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
		}
	}
}
