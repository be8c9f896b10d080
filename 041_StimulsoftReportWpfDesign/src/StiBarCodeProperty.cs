using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a bar code's type: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiBarCodeProperty : StiProperty
    {
        public StiBarCodeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
