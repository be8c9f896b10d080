namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the drawing style of a TabStrip.
	/// </summary>
	public enum eTabStripStyle
	{
		/// <summary>Rounded tabs centred in the strip.</summary>
		RoundHeader,
		/// <summary>Document tabs of the Office 2007 look.</summary>
		Office2007Document,
		/// <summary>Dock window tabs of the Office 2007 look.</summary>
		Office2007Dock,
		/// <summary>Dock window tabs of the Visual Studio 2005 look.</summary>
		VS2005Dock,
		/// <summary>Tabs drawn like the system theme, with horizontal text on every side.</summary>
		SimulatedTheme,
		/// <summary>Flat tabs.</summary>
		Flat2013
	}
}
