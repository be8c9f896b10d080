namespace  Stimulsoft.Report.Components
{
	public interface IStiForeColor
	{
        System.Drawing.Color ForeColor { get; set; }
	}
}
