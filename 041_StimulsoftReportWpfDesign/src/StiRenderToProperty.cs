using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of the component a text renders into: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiRenderToProperty : StiProperty
    {
        public StiRenderToProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
