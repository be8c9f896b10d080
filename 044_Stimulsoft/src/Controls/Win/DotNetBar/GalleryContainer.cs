using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A container that shows its sub items in rows, like a gallery of styles.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class GalleryContainer: ItemContainer
	{
		public GalleryContainer()
		{
			MultiLine=true;
		}

		/// <summary>
		/// Gets or sets the size of the gallery on its bar.
		/// </summary>
		public Size DefaultSize { get; set; } = new Size(200, 58);

		/// <summary>
		/// Gets or sets the least size of the gallery.
		/// </summary>
		public Size MinimumSize { get; set; } = new Size(58, 58);

		/// <summary>
		/// Gets or sets whether the gallery opens its items in a popup.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableGalleryPopup { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the popup of the gallery uses the standard scroll bars.
		/// </summary>
		[DefaultValue(true)]
		public bool PopupUsesStandardScrollbars { get; set; } = true;

		public override void RecalcSize()
		{
			foreach(BaseItem item in SubItems)
				if(item.Visible) item.RecalcSize();
			Bounds=new Rectangle(Bounds.Location, DefaultSize);
		}

		/// <summary>
		/// Places the sub items in rows that wrap at the width of the gallery.
		/// </summary>
		protected override void OnBoundsChanged()
		{
			var bounds=Bounds;
			var x=bounds.X;
			var y=bounds.Y;
			var rowHeight=0;
			foreach(BaseItem item in SubItems)
			{
				if(!item.Visible) continue;
				var size=item.Bounds.Size;
				if(x>bounds.X && x+size.Width>bounds.Right)
				{
					x=bounds.X;
					y+=rowHeight;
					rowHeight=0;
				}
				item.Bounds=new Rectangle(x, y, size.Width, size.Height);
				x+=size.Width;
				rowHeight=System.Math.Max(rowHeight, size.Height);
			}
		}
	}
}
