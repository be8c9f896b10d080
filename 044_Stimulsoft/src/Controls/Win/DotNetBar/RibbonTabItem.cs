using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A tab of a RibbonControl: checking it shows its RibbonPanel.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class RibbonTabItem: ButtonItem
	{
		#region Fields
		private RibbonPanel m_Panel=null;
		#endregion

		#region Constructors
		public RibbonTabItem()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the panel the tab shows.
		/// </summary>
		[DefaultValue(null)]
		public RibbonPanel Panel
		{
			get {return m_Panel;}
			set
			{
				m_Panel=value;
				if(m_Panel!=null) m_Panel.RibbonTabItem=this;
			}
		}

		/// <summary>
		/// Gets or sets the group of contextual tabs the tab belongs to.
		/// </summary>
		[DefaultValue(null)]
		public RibbonTabItemGroup Group { get; set; }

		/// <summary>
		/// Gets or sets the name of the custom colors of the tab.
		/// </summary>
		[DefaultValue("")]
		public string CustomColorName { get; set; } = "";

		private RibbonControl Ribbon
		{
			get {return ContainerControl as RibbonControl;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Makes the tab the selected tab of its ribbon.
		/// </summary>
		public void Select()
		{
			var ribbon=Ribbon;
			if(ribbon!=null) ribbon.SelectedRibbonTabItem=this;
			else Checked=true;
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			var ribbon=Ribbon;
			if(Checked && ribbon!=null && ribbon.SelectedRibbonTabItem!=this) ribbon.SelectedRibbonTabItem=this;
			base.OnCheckedChanged(e);
		}

		protected internal override void RaiseClick(EventArgs e)
		{
			if(!Enabled) return;
			Select();
			base.RaiseClick(e);
		}

		public override void Paint(ItemPaintArgs e)
		{
			var g=e.Graphics;
			var bounds=Bounds;
			if(Checked)
			{
				g.FillRectangle(SystemBrushes.Window, bounds);
				g.DrawLines(SystemPens.ControlDark, new[] {new Point(bounds.X, bounds.Bottom), new Point(bounds.X, bounds.Y), new Point(bounds.Right-1, bounds.Y), new Point(bounds.Right-1, bounds.Bottom)});
			}
			else if(IsMouseOver) g.FillRectangle(SystemBrushes.ControlLight, bounds);
			TextRenderer.DrawText(g, Text, GetFont(e, false), bounds, Enabled ? SystemColors.ControlText : SystemColors.GrayText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
		}

		public override void RecalcSize()
		{
			var size=TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, GetFont());
			Bounds=new Rectangle(Bounds.Location, new Size(size.Width+20, Math.Max(size.Height+8, 24)));
		}
		#endregion
	}
}
