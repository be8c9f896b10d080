namespace Stimulsoft.Base.Events
{
	/// <summary>
	/// Represents the method signature used to report generated font-related events.
	/// </summary>
	public delegate void StiGenerateFontsEventHandler(object sender, StiGenerateFontsEventArgs e);

	/// <summary>
	/// Raised when the fonts have been generated; it carries no data.
	/// </summary>
	public class StiGenerateFontsEventArgs : System.EventArgs
	{
	}
}
