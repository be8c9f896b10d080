using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A panel that lays out items, in a column by default.
	/// </summary>
	[ToolboxItem(true)]
	public class ItemPanel: Bar
	{
		public ItemPanel()
		{
			LayoutOrientation=eOrientation.Vertical;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		[DefaultValue(false)]
		public bool ContainerControlProcessDialogKey { get; set; }

		[DefaultValue(true)]
		public bool MenuFocus { get; set; } = true;

		protected override bool AutoSizeHeight
		{
			get {return false;}
		}
	}
}
