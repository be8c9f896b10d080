using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a report's globalization strings: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiGlobalizationStringsProperty : StiProperty
    {
        public StiGlobalizationStringsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
