namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Shows brushes of properties which can also take an expression.
    /// </summary>
    public class StiExpressionBrushConverter : StiBrushConverter
    {
    }
}
