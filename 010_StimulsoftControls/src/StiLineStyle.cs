namespace Stimulsoft.Controls
{
    /// <summary>
    /// How a group line draws its line: dotted or solid.
    /// </summary>
    public enum StiLineStyle
    {
        Dot,
        Line,
        Solid = Line,
        Default = Line,
        Dotted = Dot
    }
}
