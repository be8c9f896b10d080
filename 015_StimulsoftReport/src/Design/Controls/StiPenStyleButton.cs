/*
 * A designer toolbar button that previews the current pen style as a sample line and opens a popup
 * to choose a new style. Setting PenStyle raises SelectedIndexChanged and repaints the button. A
 * mouse press creates the popup, stores it in PenStyleButtonForm and subscribes to its ClosePopup
 * event. When the popup closes, the handler disposes it, clears the field and releases the button.
 * Setting LockPopupInvoke suppresses the popup for the next press only.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using Stimulsoft.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Design.Controls
{
	#region StiPenStyleButton
	[ToolboxItem(false)]
	internal class StiPenStyleButton : StiToolButton, IStiPopupParentControl
	{
		#region Fields
		/// <summary>
		/// Holds the open popup, or null when none is shown; while it is set, further presses
		/// cannot open a second popup.
		/// </summary>
		internal StiPenStyleButtonForm PenStyleButtonForm;
		private StiPenStyle penStyle;
		#endregion

		#region Properties
		[Category("Behavior")]
		public StiPenStyle PenStyle
		{
			get
			{
				return penStyle;
			}
			set
			{
				penStyle = value;
				// Raised on every assignment, even when the value is unchanged.
				InvokeSelectedIndexChanged(this, new EventArgs());
				Invalidate();
			}
		}

		/// <summary>
		/// When true, the next mouse press skips the popup and resets this flag to false.
		/// </summary>
		private bool lockPopupInvoke;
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
		#endregion

		#region Methods
		protected override void OnPaint(PaintEventArgs p)
		{			
            base.OnPaint(p);

			Rectangle rect = this.ClientRectangle;
			Graphics g = p.Graphics;			

			// Insets the sample box 3 pixels at left and top and 14 at the right; a 60x22 client
			// area gives (3,3,43,15).
			Rectangle penStyleRect = new Rectangle(rect.X + 3, rect.Top + 3, rect.Width - 17, rect.Height - 7);

			if (this.Enabled)
			{
				g.FillRectangle(SystemBrushes.Window, penStyleRect);
				g.DrawRectangle(Pens.Black, penStyleRect);
			}
			else
			{
				g.FillRectangle(SystemBrushes.Control, penStyleRect);
				g.DrawRectangle(SystemPens.ControlDark, penStyleRect);
			}

			using (Pen dp = new Pen(Color.Black, 2f))
			{
				dp.DashStyle = StiPenUtils.GetPenStyle(this.PenStyle);			

				if (this.Enabled)
				{
					// The vertical centre of the sample box, despite the name x; for Y=3 and
					// Height=15 it is 3+7+1=11.
					int x = penStyleRect.Y + penStyleRect.Height / 2 + 1;

					// Double is drawn as two 1-pixel lines two pixels apart, and None draws no
					// line; a disabled button shows only the empty box.
					if (penStyle == StiPenStyle.Double)
					{
						dp.Width = 1;
						g.DrawLine(dp, penStyleRect.X + 1, x - 1, penStyleRect.Right, x - 1);
						g.DrawLine(dp, penStyleRect.X + 1, x + 1, penStyleRect.Right, x + 1);
					}
					else if (penStyle != StiPenStyle.None)
						g.DrawLine(dp, penStyleRect.X + 1, x, penStyleRect.Right, x);
				}
			}
		}

		/// <summary>
		/// Handles the popup's ClosePopup event; the null check ignores any repeat close after the
		/// field is cleared.
		/// </summary>
		private void OnClosePopup(object sender, EventArgs e)
		{						
			if (PenStyleButtonForm != null)
			{
				PenStyleButtonForm.Dispose();
                PenStyleButtonForm = null;
				this.Pushed = false;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{			
			base.OnMouseDown(e);

			// The else branch covers both a locked press and an already open popup; either way it
			// keeps the button pushed.
			if ((!this.LockPopupInvoke) && (PenStyleButtonForm == null))
			{
				InvokeDropDown(this, EventArgs.Empty);

				PenStyleButtonForm = new StiPenStyleButtonForm(this);

				Rectangle rect = this.RectangleToScreen(this.ClientRectangle);

				// Places the popup at the button's left screen edge, one pixel below its bottom.
				PenStyleButtonForm.SetLocation(rect.Left, rect.Top + this.Height + 1, 240, 138);
				PenStyleButtonForm.ClosePopup += new EventHandler(OnClosePopup);
				PenStyleButtonForm.ShowPopupForm();
			}
			else
			{
				this.LockPopupInvoke = false;
				this.Pushed = true;
			}
		}

		#region Events
        public virtual void InvokeDropDown(object sender, EventArgs e)
		{
			if (DropDown != null)
				DropDown(sender, e);
		}

        public virtual void InvokeDropUp(object sender, EventArgs e)
		{
			if (DropUp != null)
				DropUp(sender, e);
		}

        public virtual void InvokeSelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(sender, e);
		}

		public event EventHandler DropDown;

        public event EventHandler DropUp;

        public event EventHandler SelectedIndexChanged;
		#endregion

		/// <summary>
		/// Hides the inherited property from the property grid and forwards to the base value.
		/// </summary>
		[Browsable(false)]
        public new ToolBarButtonStyle Style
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

		#region Constructor
		public StiPenStyleButton()
		{
			IsDrawDropDownArrow = true;
			Style = ToolBarButtonStyle.PushButton;
		}
		#endregion
	}
	#endregion
}
