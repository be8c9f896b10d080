namespace Stimulsoft.Controls.Win.DotNetBar.Rendering
{
	/// <summary>
	/// Holds the renderer that all bars and ribbons of the application draw with.
	/// </summary>
	public static class GlobalManager
	{
		/// <summary>
		/// Gets or sets the renderer of the application.
		/// </summary>
		public static Office2007Renderer Renderer { get; set; } = new Office2007Renderer();
	}
}
