using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a refresh time: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiRefreshTimeProperty : StiProperty
    {
        public StiRefreshTimeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
