namespace Stimulsoft.Report.Components
{
    public enum StiDockStyle
    {
        Left,
        Right,
        Top,
        Bottom,
        None,
        Fill
    }
}
