namespace Stimulsoft.Controls
{
    /// <summary>
    /// Where StiTabulator places its page titles. Top is 0, so it is the default position.
    /// </summary>
    public enum StiTabTitlePosition
    {
        Top = 0,
        TopCenter = 1,
        Left = 2,
        LeftHorizontal = 3,
        Right = 4
    }
}
