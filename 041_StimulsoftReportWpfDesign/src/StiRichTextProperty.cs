using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a rich text: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiRichTextProperty : StiProperty
    {
        public StiRichTextProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
