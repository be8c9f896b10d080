using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A check box with its text on a Bar; a click toggles it.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), DefaultEvent("CheckedChanged")]
	public class CheckBoxItem: BaseItem
	{
		#region Fields
		private CheckState m_CheckState=CheckState.Unchecked;
		#endregion

		#region Constructors
		public CheckBoxItem()
		{
		}

		public CheckBoxItem(string name, string text): base(name, text)
		{
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the check state has changed.
		/// </summary>
		public event EventHandler CheckedChanged;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether the box is checked.
		/// </summary>
		[DefaultValue(false)]
		public bool Checked
		{
			get {return m_CheckState!=CheckState.Unchecked;}
			set {CheckState=value ? CheckState.Checked : CheckState.Unchecked;}
		}

		/// <summary>
		/// Gets or sets the check state of the box.
		/// </summary>
		[DefaultValue(CheckState.Unchecked)]
		public CheckState CheckState
		{
			get {return m_CheckState;}
			set
			{
				if(m_CheckState==value) return;
				m_CheckState=value;
				Invalidate();
				CheckedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the size of the check box.
		/// </summary>
		public Size CheckSignSize { get; set; } = new Size(13, 13);

		/// <summary>
		/// Gets whether the mouse is over the item.
		/// </summary>
		[Browsable(false)]
		public bool IsMouseOver { get; private set; }
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			var size=TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, GetFont());
			Bounds=new Rectangle(Bounds.Location, new Size(CheckSignSize.Width+size.Width+10, Math.Max(Math.Max(size.Height, CheckSignSize.Height)+6, 22)));
		}

		public override void Paint(ItemPaintArgs e)
		{
			var b=Bounds;
			var side=Math.Min(Math.Min(CheckSignSize.Width, CheckSignSize.Height), 13);
			var box=new Rectangle(b.X+2, b.Y+(b.Height-side)/2, side, side);
			ControlPaint.DrawCheckBox(e.Graphics, box, ButtonState.Flat | (Checked ? ButtonState.Checked : ButtonState.Normal));
			TextRenderer.DrawText(e.Graphics, Text, e.Font ?? GetFont(), new Rectangle(box.Right+4, b.Y, b.Right-box.Right-4, b.Height),
				Enabled ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}

		protected internal override void RaiseClick(EventArgs e)
		{
			if(!Enabled) return;
			Checked=!Checked;
			base.RaiseClick(e);
		}

		protected internal override void InternalMouseEnter()
		{
			IsMouseOver=true;
			Invalidate();
		}

		protected internal override void InternalMouseLeave()
		{
			IsMouseOver=false;
			Invalidate();
		}
		#endregion
	}
}
