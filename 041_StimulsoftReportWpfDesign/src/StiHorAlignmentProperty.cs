using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a horizontal alignment: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiHorAlignmentProperty : StiProperty
    {
        public StiHorAlignmentProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
