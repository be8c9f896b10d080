namespace Stimulsoft.Report
{
	public delegate void StiCreatingObjectEventHandler(object sender, StiCreatingObjectEventArgs e);
}
