using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The sizes of a button that the items of the designer change.
	/// </summary>
	public partial class ButtonItem
	{
		/// <summary>
		/// Gets the least height of the button on a popup menu.
		/// </summary>
		[Browsable(false)]
		public virtual int MinimumHeightOnMenu { get; set; }

		/// <summary>
		/// Gets or sets the space on the left and right of the content of the button.
		/// </summary>
		[Browsable(false)]
		public virtual int HorizontalPadding { get; set; } = 4;

		/// <summary>
		/// Gets or sets the space above and below the content of the button.
		/// </summary>
		[Browsable(false)]
		public virtual int VerticalPadding { get; set; } = 4;

		/// <summary>
		/// Gets or sets the size the button keeps whatever its content; an empty size measures it.
		/// </summary>
		public Size FixedSize { get; set; } = Size.Empty;

		/// <summary>
		/// Gets or sets the image the button shows when it stands small (on a ribbon in one line or on the quick
		/// access toolbar); null takes Image.
		/// </summary>
		[DefaultValue(null)]
		public Image ImageSmall { get; set; }

		/// <summary>
		/// Gets or sets the size the image is drawn at; an empty width or height keeps that side of the image.
		/// </summary>
		public Size ImageFixedSize { get; set; } = Size.Empty;

		/// <summary>
		/// Gets or sets whether the image keeps its look when the mouse is over or presses the button.
		/// </summary>
		[DefaultValue(false)]
		public bool LockImageState { get; set; }

		/// <summary>
		/// Gets or sets the predefined color scheme of the button.
		/// </summary>
		[DefaultValue(eButtonColor.Flat)]
		public eButtonColor ColorTable { get; set; } = eButtonColor.Flat;

		/// <summary>
		/// Gets or sets the name of a color scheme of the button given by the style manager.
		/// </summary>
		[DefaultValue("")]
		public string CustomColorName { get; set; } = "";

		/// <summary>
		/// Gets or sets the shape of the button; null draws a rectangle.
		/// </summary>
		[DefaultValue(null)]
		public IShapeDescriptor Shape { get; set; }

		/// <summary>
		/// Gets or sets how the button shows that the mouse is over it.
		/// </summary>
		[DefaultValue(eHotTrackingStyle.Default)]
		public eHotTrackingStyle HotTrackingStyle { get; set; } = eHotTrackingStyle.Default;

		/// <summary>
		/// Gets or sets whether the text of a large button on a ribbon wraps onto two lines.
		/// </summary>
		[DefaultValue(true)]
		public bool RibbonWordWrap { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the popup of the sub items is moved to stay on the screen.
		/// </summary>
		[DefaultValue(true)]
		public bool PopupPositionAdjusted { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the sub items of the button are shown when it is clicked.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowSubItems { get; set; } = true;

		/// <summary>
		/// Gets or sets whether a marker dot is drawn under the arrow of the button.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowMarker { get; set; }

		/// <summary>
		/// Gets or sets the text that describes the command of the button under its text.
		/// </summary>
		[DefaultValue("")]
		public string Description { get; set; } = "";

		/// <summary>
		/// Lets the content size the button again.
		/// </summary>
		public void ResetFixedSize()
		{
			FixedSize = Size.Empty;
		}
	}
}
