namespace Stimulsoft.Controls
{
    /// <summary>
    /// How a group line draws its line: dotted or solid; Panel, the line at the edge of a panel of buttons, is solid.
    /// </summary>
    public enum StiLineStyle
    {
        Dot,
        Line,
        Solid = Line,
        Default = Line,
        Dotted = Dot,
        Panel
    }
}
