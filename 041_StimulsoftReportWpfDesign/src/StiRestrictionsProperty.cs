using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a component's restrictions: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiRestrictionsProperty : StiProperty
    {
        public StiRestrictionsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
