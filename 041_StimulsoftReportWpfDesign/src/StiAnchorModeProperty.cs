using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a component's anchor sides: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiAnchorModeProperty : StiProperty
    {
        public StiAnchorModeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
