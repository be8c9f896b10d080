using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A tab of a SuperTabControl: selecting it shows its AttachedControl.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class SuperTabItem: ButtonItem
	{
		#region Events
		/// <summary>
		/// Occurs when a mouse button is pressed on the tab.
		/// </summary>
		public event MouseEventHandler MouseDown;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the panel the tab shows.
		/// </summary>
		[DefaultValue(null)]
		public Control AttachedControl { get; set; }

		/// <summary>
		/// Gets or sets the fixed size of the tab; a zero part is measured.
		/// </summary>
		public Size FixedTabSize { get; set; } = Size.Empty;

		[DefaultValue(true)]
		public bool GlobalItem { get; set; } = true;

		/// <summary>
		/// Gets or sets whether a separator follows the tab.
		/// </summary>
		[DefaultValue(false)]
		public bool EndGroup { get; set; }

		[DefaultValue(null)]
		public Font TabFont { get; set; }

		[DefaultValue(null)]
		public Font SelectedTabFont { get; set; }

		[DefaultValue(false)]
		public bool ShowSubItems { get; set; }

		private SuperTabControl TabControl
		{
			get {return ContainerControl as SuperTabControl;}
		}
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			var font=TabFont ?? GetFont();
			var size=TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, font);
			var width=FixedTabSize.Width>0 ? FixedTabSize.Width : size.Width+(Image!=null ? Image.Width+12 : 0)+20;
			var height=FixedTabSize.Height>0 ? FixedTabSize.Height : Math.Max(size.Height+10, 26);
			Bounds=new Rectangle(Bounds.Location, new Size(width, height));
		}

		public override void Paint(ItemPaintArgs e)
		{
			var g=e.Graphics;
			var bounds=Bounds;
			var selected=TabControl!=null && TabControl.SelectedTab==this;
			if(selected) g.FillRectangle(SystemBrushes.Highlight, bounds);
			else if(IsMouseOver) g.FillRectangle(SystemBrushes.ControlLight, bounds);
			var x=bounds.X+8;
			if(Image!=null)
			{
				g.DrawImage(Image, x, bounds.Y+(bounds.Height-Image.Height)/2, Image.Width, Image.Height);
				x+=Image.Width+4;
			}
			var font=(selected ? SelectedTabFont : null) ?? TabFont ?? GetFont(e, false);
			TextRenderer.DrawText(g, Text, font, new Rectangle(x, bounds.Y, bounds.Right-x, bounds.Height),
				selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}

		protected internal override void InternalMouseDown(MouseEventArgs e)
		{
			base.InternalMouseDown(e);
			MouseDown?.Invoke(this, e);
		}

		protected internal override void RaiseClick(EventArgs e)
		{
			if(!Enabled) return;
			if(AttachedControl!=null && TabControl!=null) TabControl.SelectedTab=this;
			base.RaiseClick(e);
		}
		#endregion
	}
}
