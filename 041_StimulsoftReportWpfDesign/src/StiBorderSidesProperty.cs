using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of the sides of a border: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiBorderSidesProperty : StiProperty
    {
        public StiBorderSidesProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
