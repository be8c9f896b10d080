namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Paints the Office 2007 style ribbon; it knows whether the application's start screen
	/// covers the ribbon.
	/// </summary>
	public class Office2007RibbonControlPainter
	{
		/// <summary>
		/// Gets or sets whether the start screen of the application is shown over the ribbon.
		/// </summary>
		public static bool IsStartScreenActivated { get; set; }
	}
}
