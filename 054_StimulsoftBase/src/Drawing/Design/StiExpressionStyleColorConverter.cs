namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts the style colors of properties which can also take an expression.
    /// </summary>
    public class StiExpressionStyleColorConverter : StiStyleColorConverter
    {
    }
}
