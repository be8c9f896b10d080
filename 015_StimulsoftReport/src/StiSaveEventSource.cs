namespace Stimulsoft.Report
{
	/// <summary>
	/// Tells what made the designer save the report.
	/// </summary>
	public enum StiSaveEventSource
	{
		Save,
		Designer,
		Menu,
		MainMenu,
		FromSaveAsMenuItem,
		KeyDown,
		Ctrl_S_Key,
		Auto,
		LocalFolder,
		UserAction
	}
}
