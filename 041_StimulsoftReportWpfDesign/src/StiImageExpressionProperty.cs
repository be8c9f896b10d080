using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of an image's expression: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiImageExpressionProperty : StiProperty
    {
        public StiImageExpressionProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
