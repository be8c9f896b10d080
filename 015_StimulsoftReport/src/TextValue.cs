namespace Stimulsoft.Report
{
    /// <summary>
    /// The type of a variable whose value is a text of several lines: its value is a string, and its
    /// input on the parameters panel is a text box of several lines.
    /// </summary>
    public class TextValue
    {
    }
}
