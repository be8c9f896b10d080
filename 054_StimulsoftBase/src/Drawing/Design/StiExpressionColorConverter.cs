namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts colors of properties which can also take an expression; the property grid finds
    /// these properties by this converter type.
    /// </summary>
    public class StiExpressionColorConverter : StiColorConverter
    {
    }
}
