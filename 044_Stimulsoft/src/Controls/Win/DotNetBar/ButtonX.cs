using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A push button control; with sub items it opens them in a popup menu when clicked.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("Click")]
	public class ButtonX: Control, IButtonControl
	{
		#region Fields
		private readonly ButtonItem m_Items=new ButtonItem();
		private Image m_Image=null;
		private bool m_Checked=false;
		private bool m_ShowArrow=false;
		#endregion

		#region Constructors
		public ButtonX()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_Items.AutoExpandOnClick=true;
			m_Items.ContainerControl=this;
			m_Items.PopupClose+=(sender, e) => PopupClose?.Invoke(this, EventArgs.Empty);
			m_Items.PopupOpen+=(sender, e) => PopupOpen?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after Checked has changed.
		/// </summary>
		public event EventHandler CheckedChanged;

		/// <summary>
		/// Occurs after the popup menu of the button has closed.
		/// </summary>
		public event EventHandler PopupClose;

		/// <summary>
		/// Occurs before the popup menu of the button opens (its items can be made ready then).
		/// </summary>
		public event EventHandler PopupOpen;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the items of the popup menu of the button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SubItemsCollection SubItems
		{
			get {return m_Items.SubItems;}
		}

		/// <summary>
		/// Gets or sets the image of the button.
		/// </summary>
		[DefaultValue(null)]
		public virtual Image Image
		{
			get {return m_Image;}
			set
			{
				m_Image=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the button is checked.
		/// </summary>
		[DefaultValue(false)]
		public virtual bool Checked
		{
			get {return m_Checked;}
			set
			{
				if(m_Checked==value) return;
				m_Checked=value;
				Invalidate();
				CheckedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets whether a drop-down arrow is shown.
		/// </summary>
		[DefaultValue(false)]
		public virtual bool ShowArrow
		{
			get {return m_ShowArrow;}
			set
			{
				m_ShowArrow=value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether a click opens the popup menu of the sub items.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoExpandOnClick
		{
			get {return m_Items.AutoExpandOnClick;}
			set {m_Items.AutoExpandOnClick=value;}
		}

		/// <summary>
		/// Gets or sets whether the popup menu stays open while the user works in a control on it.
		/// </summary>
		[DefaultValue(false)]
		public bool LockClosePopup { get; set; }

		/// <summary>
		/// Gets or sets the side of the button at which its popup menu opens.
		/// </summary>
		[DefaultValue(ePopupSide.Default)]
		public ePopupSide PopupSide { get; set; } = ePopupSide.Default;

		/// <summary>
		/// Gets or sets whether a click switches Checked.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoCheckOnClick { get; set; }

		/// <summary>
		/// Gets or sets whether the button takes the colours of the system theme.
		/// </summary>
		[DefaultValue(false)]
		public bool ThemeAware { get; set; }

		/// <summary>
		/// Gets or sets whether the focus is drawn on the button.
		/// </summary>
		[DefaultValue(true)]
		public bool FocusCuesEnabled { get; set; } = true;

		/// <summary>
		/// Gets or sets how the text of the button is aligned.
		/// </summary>
		[DefaultValue(eButtonTextAlignment.Center)]
		public eButtonTextAlignment TextAlignment { get; set; } = eButtonTextAlignment.Center;

		/// <summary>
		/// Gets or sets the color scheme of the button.
		/// </summary>
		[DefaultValue(eButtonColor.Flat)]
		public eButtonColor ColorTable { get; set; } = eButtonColor.Flat;

		/// <summary>
		/// Gets or sets the size the image is drawn at; an empty size draws it at its own size.
		/// </summary>
		public Size ImageFixedSize { get; set; } = Size.Empty;

		/// <summary>
		/// Gets or sets the width of the part of the button that opens its sub items.
		/// </summary>
		[DefaultValue(12)]
		public int SubItemsExpandWidth { get; set; } = 12;

		/// <summary>
		/// Gets or sets the visual style of the button.
		/// </summary>
		[DefaultValue(eDotNetBarStyle.Office2007)]
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>
		/// Gets or sets whether the button takes the look of the 2.0 buttons, drawn as the others here.
		/// </summary>
		[DefaultValue(true)]
		public bool Is20Button { get; set; } = true;

		/// <summary>
		/// Gets or sets the result the button gives its form when clicked.
		/// </summary>
		[DefaultValue(DialogResult.None)]
		public DialogResult DialogResult { get; set; }

		/// <summary>
		/// Gets whether the left mouse button is down on the button.
		/// </summary>
		[Browsable(false)]
		public bool IsButtonPressed { get; private set; }

		/// <summary>
		/// Gets whether the mouse is over the button.
		/// </summary>
		[Browsable(false)]
		public bool IsMouseOverButton { get; private set; }

		/// <summary>
		/// Gets whether the button is the default (accept) button of its form.
		/// </summary>
		[Browsable(false)]
		public bool IsButtonDefault { get; private set; }

		/// <summary>
		/// Gets whether the button has the keyboard focus.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsFocused
		{
			get {return Focused;}
		}
		#endregion

		#region Methods
		public void NotifyDefault(bool value)
		{
			IsButtonDefault=value;
			Invalidate();
		}

		/// <summary>
		/// Closes the popup menu of the button.
		/// </summary>
		public void ClosePopup()
		{
			m_Items.ClosePopup();
		}

		/// <summary>
		/// Opens the popup menu of the button at the point of the screen given.
		/// </summary>
		public void Popup(int x, int y)
		{
			m_Items.Popup(new Point(x, y));
		}

		public void PerformClick()
		{
			if(CanSelect || Enabled) OnClick(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			var form=FindForm();
			if(form!=null && DialogResult!=DialogResult.None) form.DialogResult=DialogResult;
			if(AutoCheckOnClick) Checked=!Checked;
			base.OnClick(e);

			var visible=0;
			foreach(BaseItem item in SubItems)
				if(item.Visible) visible++;
			if(visible>0 && AutoExpandOnClick)
			{
				m_Items.PopupSide=PopupSide;
				m_Items.Popup(PointToScreen(PopupSide==ePopupSide.Right ? new Point(Width, 0) : PopupSide==ePopupSide.Top ? Point.Empty : new Point(0, Height)));
			}
		}

		private static ToolTip m_ToolTip;
		private string m_Tooltip="";

		/// <summary>
		/// Gets or sets the text shown in a tooltip while the mouse is over the button.
		/// </summary>
		[DefaultValue("")]
		public string Tooltip
		{
			get {return m_Tooltip;}
			set
			{
				m_Tooltip=value ?? "";
				if(m_ToolTip==null) m_ToolTip=new ToolTip();
				m_ToolTip.SetToolTip(this, m_Tooltip);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && m_ToolTip!=null && m_Tooltip.Length>0) m_ToolTip.SetToolTip(this, null);
			base.Dispose(disposing);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			IsMouseOverButton=true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			IsMouseOverButton=false;
			IsButtonPressed=false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left)
			{
				IsButtonPressed=true;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			IsButtonPressed=false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if(e.KeyCode==Keys.Space) PerformClick();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var g=e.Graphics;
			var rect=ClientRectangle;
			var state=!Enabled ? ButtonState.Inactive : IsButtonPressed || Checked ? ButtonState.Pushed : ButtonState.Normal;
			ControlPaint.DrawButton(g, rect, state);
			var x=4;
			if(m_Image!=null)
			{
				g.DrawImage(m_Image, x, (Height-m_Image.Height)/2, m_Image.Width, m_Image.Height);
				x+=m_Image.Width+4;
			}
			TextRenderer.DrawText(g, Text, Font, new Rectangle(x, 0, Width-x-(ShowArrow ? 12 : 0), Height),
				Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | (m_Image!=null ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter));
			if(ShowArrow)
			{
				var cx=Width-8;
				var cy=Height/2;
				g.FillPolygon(SystemBrushes.ControlText, new[] {new Point(cx-3, cy-1), new Point(cx+3, cy-1), new Point(cx, cy+2)});
			}
		}
		#endregion
	}
}
