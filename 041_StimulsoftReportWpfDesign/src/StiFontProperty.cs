using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a font: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiFontProperty : StiProperty
    {
        public StiFontProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
