using System.Drawing;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts fonts of properties which can also take an expression.
    /// </summary>
    public class StiExpressionFontConverter : FontConverter
    {
    }
}
