using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a line's cap: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiCapProperty : StiProperty
    {
        public StiCapProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
