using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a boolean value: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiBooleanProperty : StiProperty
    {
        public StiBooleanProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
