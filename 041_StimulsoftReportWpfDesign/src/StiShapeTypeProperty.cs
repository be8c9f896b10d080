using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a shape's type: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiShapeTypeProperty : StiProperty
    {
        public StiShapeTypeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
