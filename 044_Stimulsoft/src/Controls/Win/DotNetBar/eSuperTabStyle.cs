namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how a SuperTabControl draws its tabs.
	/// </summary>
	public enum eSuperTabStyle
	{
		Office2007,
		Office2010BackstageBlue,
		OneNote2007,
		VisualStudio2008Dock,
		VisualStudio2008Document,
		WinMediaPlayer12,
		Flat
	}
}
