using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a chart's series labels: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiSeriesLabelsProperty : StiProperty
    {
        public StiSeriesLabelsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
