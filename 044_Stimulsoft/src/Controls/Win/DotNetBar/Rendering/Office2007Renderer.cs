namespace Stimulsoft.Controls.Win.DotNetBar.Rendering
{
	/// <summary>
	/// Draws the bars in the Office 2007 style, with the colors and pictures of its color table.
	/// </summary>
	public class Office2007Renderer
	{
		/// <summary>
		/// Gets or sets the colors and pictures the renderer draws with.
		/// </summary>
		public Office2007ColorTable ColorTable { get; set; } = new Office2007ColorTable();
	}
}
