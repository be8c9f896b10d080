using System.ComponentModel;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts the name of a style of a property which can also take an expression; the property grid
    /// finds these properties by this converter type.
    /// </summary>
    public class StiExpressionStyleConverter : StringConverter
    {
    }
}
