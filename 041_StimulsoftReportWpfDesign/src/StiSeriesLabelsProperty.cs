using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a chart's series labels: the value of the selected objects, read and written as a property; its sub-properties are the expander's items.
    /// </summary>
    public class StiSeriesLabelsProperty : StiExpandableProperty
    {
        public StiSeriesLabelsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
