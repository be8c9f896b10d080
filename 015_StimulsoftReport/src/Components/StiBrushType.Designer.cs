namespace Stimulsoft.Report.Components
{
    public enum StiBrushType 
    {
        Solid,
        Gradient,
		Component,
    }
}
