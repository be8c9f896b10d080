namespace Stimulsoft.Report.Components
{
    public enum StiImageRotation
    {
        None,
        Rotate90CW,
        Rotate90CCW,
        Rotate180,
        FlipHorizontal,
        FlipVertical
    }
}
