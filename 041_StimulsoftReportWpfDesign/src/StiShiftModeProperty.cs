using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a component's shift mode: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiShiftModeProperty : StiProperty
    {
        public StiShiftModeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
