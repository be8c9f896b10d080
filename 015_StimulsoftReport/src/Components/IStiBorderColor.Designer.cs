namespace Stimulsoft.Report.Components
{
    public interface IStiBorderColor
    {
        System.Drawing.Color BorderColor { get; set; }
    }
}
