namespace Stimulsoft.Report
{
	public delegate void StiLoadingObjectEventHandler(object sender, StiLoadingObjectEventArgs e);
}
