namespace Stimulsoft.Controls.Win.DotNetBar.Rendering
{
	/// <summary>
	/// Specifies the color scheme of the Office 2007 style.
	/// </summary>
	public enum eOffice2007ColorScheme
	{
		Blue,
		Black,
		Silver,
		VistaGlass
	}
}
