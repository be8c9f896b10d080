namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Gives the painters of the items in the bars' look.
	/// </summary>
	public static class PainterFactory
	{
		/// <summary>
		/// The painter of the backgrounds of a button: the bars draw one look, whose check and hot
		/// backgrounds the Office 2003 painter draws.
		/// </summary>
		public static ButtonItemPainter CreateButtonPainter(ButtonItem button)
		{
			return new Office2003ButtonItemPainter();
		}
	}
}
