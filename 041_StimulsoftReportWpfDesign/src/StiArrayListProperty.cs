using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a list of strings (ArrayList): the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiArrayListProperty : StiProperty
    {
        public StiArrayListProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
