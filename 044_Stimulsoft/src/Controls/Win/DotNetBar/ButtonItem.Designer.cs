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
		/// Gets the space on the left and right of the content of the button.
		/// </summary>
		[Browsable(false)]
		public virtual int HorizontalPadding
		{
			get {return 4;}
		}

		/// <summary>
		/// Gets the space above and below the content of the button.
		/// </summary>
		[Browsable(false)]
		public virtual int VerticalPadding
		{
			get {return 4;}
		}

		/// <summary>
		/// Gets or sets the size the button keeps whatever its content; an empty size measures it.
		/// </summary>
		public Size FixedSize { get; set; } = Size.Empty;
	}
}
