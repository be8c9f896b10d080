namespace Stimulsoft.Controls.Win.DotNetBar.Rendering
{
	/// <summary>
	/// The colors and pictures of the Office 2007 style, part by part.
	/// </summary>
	public class Office2007ColorTable
	{
		/// <summary>
		/// Gets the colors and pictures of the ribbon control.
		/// </summary>
		public Office2007RibbonColorTable RibbonControl { get; } = new Office2007RibbonColorTable();
	}
}
