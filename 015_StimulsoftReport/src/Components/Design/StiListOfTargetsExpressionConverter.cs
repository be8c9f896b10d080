using System.ComponentModel;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Converts StiListOfTargetsExpression to and from string.
    /// </summary>
    public class StiListOfTargetsExpressionConverter : StiExpressionConverter
    {
        protected override StiExpression CreateExpression(ITypeDescriptorContext context, string value)
        {
            return new StiListOfTargetsExpression(value);
        }
    }
}
