/*
 * Provides one row in the zone stack: a container whose background darkens while it or any
 * descendant holds focus. A close button appears while the cursor is anywhere over it. Mouse enter
 * and leave are tracked on every descendant, including ones added later, so hovering over inner
 * controls still counts as being over the row. The row draws a drag-over border when the container
 * marks it as a drop target. Otherwise it draws a bottom separator unless it is focused or is the
 * bottom row, and it repaints on parent layout so that separator follows reordering. Clicking the
 * close button focuses the row and raises Closed, which the container uses to remove it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    [ToolboxItem(false)]
    public class StiTableZoneControl : UserControl
    {
		#region Events
		public event EventHandler Closed;

        /// <summary>
        /// Raised with null event arguments rather than EventArgs.Empty.
        /// </summary>
        internal void InvokeClosed()
		{
			Closed?.Invoke(this, null);
		}
        #endregion

        #region Properties
        public bool IsFocused => Focused || ContainsFocus;
        /// <summary>
        /// The bottom row is child index 0, because the parent docks higher indices first. A row
        /// without a parent also counts as last.
        /// </summary>
        private bool IsLastRow => Parent == null || Parent.Controls.GetChildIndex(this) == 0;
        #endregion

        #region Properties
        /// <summary>
        /// Setting IsDragOver repaints only when the value actually changes.
        /// </summary>
        private bool isDragOver = false;
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool IsDragOver
		{
			get
			{
				return isDragOver;
			}
			set
			{
				if (isDragOver != value)
				{
					isDragOver = value;
					Invalidate();
				}
			}
		}
		private StiButton closeButton;
		private Control parentControl;
		#endregion

		#region Methods
		/// <summary>
		/// Virtual so derived rows can use their own colours. It is called on enter, leave, click
		/// and child focus changes.
		/// </summary>
		public virtual void SetBackColor()
		{
			this.BackColor = IsFocused ? StiUX.BackgroundDark : StiUX.Background;
		}

		/// <summary>
		/// The close button is created once and then only shown or hidden. It is anchored top-right
		/// with a 3-pixel scaled margin and moved to child index 0 so it stays in front of the
		/// other children.
		/// </summary>
		private void ShowCloseButton()
		{
			if (closeButton == null)
			{
				closeButton = new StiButton
				{
					Anchor = AnchorStyles.Top | AnchorStyles.Right,
					Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.SystemParts.Remove(default(StiImageSize), false),
					Width = StiScaleUI.I16,
					Height = StiScaleUI.I16,
					Location = new Point(ClientRectangle.Right - StiScaleUI.I16 - StiScaleUI.I3, StiScaleUI.I3),
					TabStop = false
				};
				closeButton.Click += new EventHandler(CloseButton_Click);
				Controls.Add(closeButton);
				Controls.SetChildIndex(closeButton, 0);
			}
			closeButton.Visible = true;
		}
		/// <summary>
		/// Tests the real cursor position instead of trusting the event. Moving from the row into a
		/// child raises MouseLeave even though the cursor is still inside the row.
		/// </summary>
		private void UpdateCloseButton()
		{
			var isMouseOver = !IsDisposed && ClientRectangle.Contains(PointToClient(Cursor.Position));
			if (isMouseOver)
			{
				ShowCloseButton();
			}
			else
			{
				if (closeButton != null)
					closeButton.Visible = false;
			}
		}
		/// <summary>
		/// Recursive, and it also hooks ControlAdded, so controls added deeper later get the same
		/// mouse tracking.
		/// </summary>
		private void SubscribeMouseEvents(Control control)
		{
			control.MouseEnter += Control_MouseChanged;
			control.MouseLeave += Control_MouseChanged;
			control.ControlAdded += Control_ControlAdded;

			foreach (Control item in control.Controls)
				SubscribeMouseEvents(item);
		}
		private void UnsubscribeMouseEvents(Control control)
		{
			control.MouseEnter -= Control_MouseChanged;
			control.MouseLeave -= Control_MouseChanged;
			control.ControlAdded -= Control_ControlAdded;

			foreach (Control item in control.Controls)
				UnsubscribeMouseEvents(item);
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Enter and Leave on children recolour the row, because focus moving between inner
		/// controls does not always raise the row's own Enter or Leave.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.Leave += OnUpdateLayout;
			e.Control.Enter += OnUpdateLayout;
			SubscribeMouseEvents(e.Control);
		}
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			e.Control.Leave -= OnUpdateLayout;
			e.Control.Enter -= OnUpdateLayout;
			UnsubscribeMouseEvents(e.Control);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			var g = e.Graphics;
			var rect = ClientRectangle;
			if (IsDragOver)
			{
				// The drag-over border replaces the separator rather than adding to it.
				StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ButtonBorderActiveFocused, true, true, false);
			}
			else
			{
				if (!IsFocused && !IsLastRow)
				{
					// The separator is inset 4 scaled pixels on the left and 8 on the right, on
					// the last pixel row.
					StiDrawing.DrawLine(
						g,
						StiUX.Separator,
						rect.X + StiScaleUI.I4,
						rect.Bottom - 1,
						rect.Right - StiScaleUI.I8,
						rect.Bottom - 1);
				}
			}
        }
        /// <summary>
        /// Moves the Layout subscription from the old parent to the new one. Reordering siblings
        /// changes IsLastRow, and the row must repaint to add or drop its separator.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (parentControl != null)
				parentControl.Layout -= new LayoutEventHandler(Parent_Layout);

			parentControl = Parent;
			if (parentControl != null)
				parentControl.Layout += new LayoutEventHandler(Parent_Layout);
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			this.Focus();
			SetBackColor();
            Invalidate();
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			UpdateCloseButton();
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			UpdateCloseButton();
        }
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			SetBackColor();
			Invalidate();
		}
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			SetBackColor();
			Invalidate();
		}
		private void OnUpdateLayout(object sender, EventArgs e)
		{
			SetBackColor();
			Invalidate();
		}
		private void Parent_Layout(object sender, LayoutEventArgs e)
		{
            Invalidate();
		}
		private void Control_MouseChanged(object sender, EventArgs e)
		{
			UpdateCloseButton();
        }
        private void Control_ControlAdded(object sender, ControlEventArgs e)
        {
            SubscribeMouseEvents(e.Control);
        }
		/// <summary>
		/// Focusing first is required, because the container removes a closing zone only while it
		/// is focused.
		/// </summary>
		private void CloseButton_Click(object sender, EventArgs e)
		{
			this.Focus();
            InvokeClosed();
        }
        #endregion

        /// <summary>
        /// The designer check happens before the custom styles and background colour are applied.
        /// </summary>
        public StiTableZoneControl()
		{
			InitializeComponent();

			if (DesignMode)
				return;

			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ContainerControl, true);
			SetBackColor();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer
		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
		#endregion
	}
}
