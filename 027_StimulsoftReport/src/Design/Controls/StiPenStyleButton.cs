/*
 * Draws a toolbar button that shows the current pen style as a sample line and opens a
 * StiPenStyleButtonForm list below itself when pressed. The form writes the chosen style back
 * through PenStyle, which raises SelectedIndexChanged and repaints. Closing the popup disposes the
 * form and releases the pushed look. Only one popup exists at a time, tracked by
 * PenStyleButtonForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	internal class StiPenStyleButton : StiToolButton, IStiPopupParentControl
	{
		/// <summary>
		/// The open popup, or null while none is shown; OnMouseDown opens a new one only when this
		/// is null, and OnClosePopup disposes and clears it.
		/// </summary>
		internal StiPenStyleButtonForm PenStyleButtonForm;

		public StiPenStyleButton()
		{
			this.IsDrawDropDownArrow = true;
            this.Style = StiToolBarButtonStyle.Button;
		}

		[Category("Behavior")]
		public StiPenStyle PenStyle
		{
			get
			{
				return this.penStyle;
			}
			set
			{
				this.penStyle = value;

				// Raised on every assignment, even when the value does not change.
				InvokeSelectedIndexChanged(this, new EventArgs());

				this.Invalidate();
			}
		}
		private StiPenStyle penStyle;


		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
		private bool lockPopupInvoke;

		protected override void OnPaint(PaintEventArgs p)
		{
			base.OnPaint (p);
			
			Rectangle rect = this.ClientRectangle;
			Graphics g = p.Graphics;

			// Sample box inset 3px from the top-left, with 17px taken off the width to leave room
			// for the drop-down arrow; an 80x22 client gives (3,3,63,15).
			Rectangle rectLine = new Rectangle(rect.X + 3, rect.Top + 3, rect.Width - 17, rect.Height - 7);
			if (this.Enabled)
			{
				g.FillRectangle(SystemBrushes.Window, rectLine);
                g.DrawRectangle(Pens.Black, rectLine);
			}
			else
			{
				g.FillRectangle(SystemBrushes.Control, rectLine);
				g.DrawRectangle(SystemPens.ControlDark, rectLine);
			}

			using (Pen pen = new Pen(Color.Black, 2))
			{
				pen.DashStyle = StiPenUtils.GetPenStyle(this.PenStyle);

                if (this.Enabled)
                {
                    // Vertical middle of the box plus one: for the 63x15 box above, 3 + 7 + 1 =
                    // 11.
                    var y = rectLine.Y + (rectLine.Height / 2) + 1;
                    // Double becomes two 1px lines two pixels apart and None draws nothing; a
                    // disabled button shows only the empty grey box.
                    if (this.penStyle == StiPenStyle.Double)
                    {
                        pen.Width = 1;
                        g.DrawLine(pen, rectLine.X + 1, y - 1, rectLine.Right, y - 1);
                        g.DrawLine(pen, rectLine.X + 1, y + 1, rectLine.Right, y + 1);
                    }
                    else
                    {
                        if (this.penStyle != StiPenStyle.None)
                            g.DrawLine(pen, rectLine.X + 1, y, rectLine.Right, y);
                    }
                }
            }
		}

		public event EventHandler DropDown;
		public event EventHandler DropUp;

		private void OnClosePopup(object sender, EventArgs e)
		{
			// The null check makes a repeated close notification harmless.
			if (this.PenStyleButtonForm != null)
			{
			    this.PenStyleButtonForm.Dispose();
				this.PenStyleButtonForm = null;
				this.Pushed = false;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// A second press while the popup is open, or a locked press, falls to the else branch
			// and only keeps the button pushed.
			if (!this.LockPopupInvoke && this.PenStyleButtonForm == null)
			{
                InvokeDropDown(this, EventArgs.Empty);

				this.PenStyleButtonForm = new StiPenStyleButtonForm(this);
				var rect = this.RectangleToScreen(this.ClientRectangle);
				// Positions the popup in screen coordinates, left-aligned and one pixel below the
				// button.
				this.PenStyleButtonForm.SetLocation(rect.Left, rect.Top + this.Height + 1, 240, 138);
			    this.PenStyleButtonForm.ClosePopup += this.OnClosePopup;
				this.PenStyleButtonForm.ShowPopupForm();
			}
			else
			{
				this.LockPopupInvoke = false;				
				this.Pushed = true;
			}
		}

		public virtual void InvokeDropDown(object sender, EventArgs e)
		{
			if (this.DropDown != null)
			{
				this.DropDown(sender, e);
			}
		}

		public virtual void InvokeDropUp(object sender, EventArgs e)
		{
			if (this.DropUp != null)
			{
				this.DropUp(sender, e);
			}
		}

		
		public event EventHandler SelectedIndexChanged;

		public virtual void InvokeSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
			{
				this.SelectedIndexChanged(sender, e);
			}
		}

        #region IStiPopupParentControl

        /// <summary>
        /// Passes straight through to the base style for the popup-parent interface.
        /// </summary>
        [Browsable(false)]
        public StiToolBarButtonStyle Style
        {
            get
            {
                return base.Style;
            }
            set
            {
                base.Style = value;
            }
        }

        /// <summary>
        /// Re-exposes the base pushed state, hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public new bool Pushed
        {
            get
            {
                return base.Pushed;
            }
            set
            {
                base.Pushed = value;
            }
        }

        #endregion
    }
}
