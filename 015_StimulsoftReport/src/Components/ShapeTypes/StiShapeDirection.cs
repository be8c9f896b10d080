namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the direction in which a shape points.
    /// </summary>
    public enum StiShapeDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
