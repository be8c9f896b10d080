using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Property-grid item of a report's referenced assemblies: the value of the selected objects, read and written as a property.
    /// </summary>
    public class StiReferencedAssembliesProperty : StiProperty
    {
        public StiReferencedAssembliesProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
