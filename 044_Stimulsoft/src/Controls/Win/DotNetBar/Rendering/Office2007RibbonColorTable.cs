using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar.Rendering
{
	/// <summary>
	/// The colors and pictures of the ribbon control in the Office 2007 style.
	/// </summary>
	public class Office2007RibbonColorTable
	{
		/// <summary>
		/// Gets or sets the picture of the start button in its normal state; the pictures of the
		/// style are not in the tree, so it is a blank picture of the button's size.
		/// </summary>
		public Image StartButtonDefault { get; set; } = new Bitmap(38, 38);
	}
}
