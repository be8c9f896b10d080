using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The alignment and wrapping settings of an ItemContainer.
	/// </summary>
	public partial class ItemContainer
	{
		/// <summary>
		/// Gets or sets the horizontal alignment of the sub items.
		/// </summary>
		[DefaultValue(eHorizontalItemsAlignment.Left)]
		public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; } = eHorizontalItemsAlignment.Left;

		/// <summary>
		/// Gets or sets the vertical alignment of the sub items.
		/// </summary>
		[DefaultValue(eVerticalItemsAlignment.Top)]
		public eVerticalItemsAlignment VerticalItemAlignment { get; set; } = eVerticalItemsAlignment.Top;

		/// <summary>
		/// Gets or sets whether the sub items wrap to a new line.
		/// </summary>
		[DefaultValue(false)]
		public bool MultiLine { get; set; }

		/// <summary>
		/// Gets or sets the space between the sub items.
		/// </summary>
		[DefaultValue(0)]
		public int ItemSpacing { get; set; }

		/// <summary>
		/// Gets or sets the least size of the container; an empty size lets the sub items size it.
		/// </summary>
		public System.Drawing.Size MinimumSize { get; set; } = System.Drawing.Size.Empty;
	}
}
