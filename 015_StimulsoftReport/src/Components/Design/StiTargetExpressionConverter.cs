using System.ComponentModel;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Converts StiTargetExpression to and from string.
    /// </summary>
    public class StiTargetExpressionConverter : StiExpressionConverter
    {
        protected override StiExpression CreateExpression(ITypeDescriptorContext context, string value)
        {
            return new StiTargetExpression(value);
        }
    }
}
