using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// An item that lays out its sub items in a row inside its own bounds.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public partial class ItemContainer: BaseItem
	{
		#region Properties
		/// <summary>
		/// Gets the style of the background of the container.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		/// <summary>
		/// Gets the style of the title of the container.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle TitleStyle { get; } = new ElementStyle();

		/// <summary>
		/// Gets or sets the orientation in which the sub items are laid out.
		/// </summary>
		[DefaultValue(eOrientation.Horizontal)]
		public eOrientation LayoutOrientation { get; set; } = eOrientation.Horizontal;

		protected internal override bool ShowsSubItemsInPopup
		{
			get {return false;}
		}
		#endregion

		#region Methods
		public override void RecalcSize()
		{
			var width=0;
			var height=0;
			var vertical=LayoutOrientation==eOrientation.Vertical;
			foreach(BaseItem item in SubItems)
			{
				if(!item.Visible) continue;
				item.RecalcSize();
				var gap=item.BeginGroup ? 6 : 0;
				if(vertical)
				{
					width=Math.Max(width, item.Bounds.Width);
					height+=item.Bounds.Height+gap;
				}
				else
				{
					width+=item.Bounds.Width+gap;
					height=Math.Max(height, item.Bounds.Height);
				}
			}
			Bounds=new Rectangle(Bounds.Location, new Size(Math.Max(width, MinimumSize.Width), Math.Max(height, MinimumSize.Height)));
		}

		protected override void OnBoundsChanged()
		{
			var bounds=Bounds;
			var x=bounds.X;
			var y=bounds.Y;
			var vertical=LayoutOrientation==eOrientation.Vertical;
			foreach(BaseItem item in SubItems)
			{
				if(!item.Visible) continue;
				var size=item.Bounds.Size;
				if(vertical)
				{
					if(item.BeginGroup) y+=6;
					item.Bounds=new Rectangle(x, y, bounds.Width, size.Height);
					y+=size.Height;
				}
				else
				{
					if(item.BeginGroup) x+=6;
					item.Bounds=new Rectangle(x, y+(bounds.Height-size.Height)/2, size.Width, size.Height);
					x+=size.Width;
				}
			}
		}

		public override void Paint(ItemPaintArgs e)
		{
			foreach(BaseItem item in SubItems)
			{
				if(!item.Visible) continue;
				if(item.BeginGroup)
				{
					var b=item.Bounds;
					e.Graphics.DrawLine(SystemPens.ControlDark, b.X-3, b.Y+2, b.X-3, b.Bottom-2);
				}
				item.Paint(e);
			}
		}

		internal override BaseItem HitTest(Point p)
		{
			if(!Visible || !Bounds.Contains(p)) return null;
			foreach(BaseItem item in SubItems)
			{
				var found=item.HitTest(p);
				if(found!=null) return found;
			}
			return null;
		}
		#endregion
	}
}
