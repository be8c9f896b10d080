using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a cross-tab's headers and footers: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiHeadersFootersProperty : StiProperty
    {
        public StiHeadersFootersProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
