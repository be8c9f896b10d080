namespace Stimulsoft.Report
{
	public delegate void StiSavingObjectEventHandler(object sender, StiSavingObjectEventArgs e);
}
