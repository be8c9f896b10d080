using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a group header's condition: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiGroupConditionProperty : StiProperty
    {
        public StiGroupConditionProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
