namespace Stimulsoft.Report.Components
{
    public enum StiMarkersStyle
    {
        None,
        Corners,
        DashedRectangle
    }
}
