namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts the colors of styles to text for the property grid and back.
    /// </summary>
    public class StiStyleColorConverter : StiColorConverter
    {
    }
}
