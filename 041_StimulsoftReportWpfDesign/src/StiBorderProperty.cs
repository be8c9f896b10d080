using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a border (sides, colour, style, size): the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiBorderProperty : StiProperty
    {
        public StiBorderProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
